using System;

namespace Tango.Drivers
{
    /// <summary>
    /// The app's UI, handed in through DriversManager.UIManager. ContactsDriver asks it how the app
    /// started and registers callbacks with it, to put off the address book search.
    /// </summary>
    public interface IUIManager
    {
        /// <summary>
        /// Null while the UI has not started; true when the app was started from a push.
        /// </summary>
        bool? IsAppStartFromPush();

        /// <summary>
        /// Registers, or with register false removes, a callback run once the UI has started.
        /// Returns false when the callback could not be registered.
        /// </summary>
        bool ResigerUIStartedCallback(Action callback, bool register);

        /// <summary>
        /// Registers, or with register false removes, a callback run when a call ends.
        /// </summary>
        void ResigerCallEndedCallback(Action callback, bool register);
    }
}
