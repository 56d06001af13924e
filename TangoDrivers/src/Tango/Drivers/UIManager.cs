using System;
using System.Collections.Generic;

namespace Tango.Drivers
{
    /// <summary>
    /// The app's UI manager, set on DriversManager.UIManager by the app. The app tells it when its
    /// UI has started and when a call has ended; ContactsDriver asks it how the app started and
    /// registers callbacks with it, to put off the address book search.
    /// </summary>
    public class UIManager
    {
        private readonly object _lock = new object();
        private readonly List<Action> _uiStartedCallbacks = new List<Action>();
        private readonly List<Action> _callEndedCallbacks = new List<Action>();
        private bool? _isAppStartFromPush;

        /// <summary>
        /// Called by the app once its first page shows.
        /// </summary>
        public void NotifyUIStarted(bool isAppStartFromPush)
        {
            lock (_lock)
            {
                _isAppStartFromPush = isAppStartFromPush;
            }
            Run(_uiStartedCallbacks);
        }

        /// <summary>
        /// Called by the app when a call ends.
        /// </summary>
        public void NotifyCallEnded()
        {
            Run(_callEndedCallbacks);
        }

        /// <summary>
        /// The callbacks unregister themselves while they run, so they run from a copy.
        /// </summary>
        private void Run(List<Action> callbacks)
        {
            Action[] copy;
            lock (_lock)
            {
                copy = callbacks.ToArray();
            }
            foreach (Action callback in copy)
            {
                callback();
            }
        }

        /// <summary>
        /// Null while the UI has not started; true when the app was started from a push.
        /// </summary>
        public bool? IsAppStartFromPush()
        {
            return _isAppStartFromPush;
        }

        /// <summary>
        /// Registers, or with register false removes, a callback run once the UI has started.
        /// Returns false, and registers nothing, when the UI has already started.
        /// </summary>
        public bool ResigerUIStartedCallback(Action callback, bool register)
        {
            lock (_lock)
            {
                if (!register)
                {
                    _uiStartedCallbacks.Remove(callback);
                    return true;
                }
                if (_isAppStartFromPush.HasValue)
                {
                    return false;
                }
                _uiStartedCallbacks.Add(callback);
                return true;
            }
        }

        /// <summary>
        /// Registers, or with register false removes, a callback run when a call ends.
        /// </summary>
        public void ResigerCallEndedCallback(Action callback, bool register)
        {
            lock (_lock)
            {
                if (register)
                {
                    _callEndedCallbacks.Add(callback);
                }
                else
                {
                    _callEndedCallbacks.Remove(callback);
                }
            }
        }
    }
}
