using System;

namespace Tango.Drivers
{
    /// <summary>
    /// The start of the drivers: it creates the one DevInfoDriver and the one ContactsDriver that
    /// the native engine is handed, and holds the UI manager once the app's UI sets it.
    /// </summary>
    public class DriversManager
    {
        private static readonly DriversManager _instance = new DriversManager();

        private DriversManager()
        {
            DevInfoDriver = new DevInfoDriver();
            ContactsDriver = new ContactsDriver();
        }

        public static DriversManager Instance
        {
            get { return _instance; }
        }

        public DevInfoDriver DevInfoDriver
        {
            get;
            private set;
        }

        public ContactsDriver ContactsDriver
        {
            get;
            private set;
        }

        /// <summary>
        /// Null until the UI sets it, and so in a process without UI.
        /// </summary>
        public UIManager UIManager
        {
            get;
            set;
        }
    }
}
