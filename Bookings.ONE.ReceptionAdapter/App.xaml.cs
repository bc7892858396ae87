using System;
using System.Threading;
using System.Windows;

namespace Bookings.ONE.ReceptionAdapter
{
    public partial class App : Application
    {
        /// <summary>
        /// Field keeps the mutex owned while running.
        /// </summary>
        private Mutex _mutex;

        public App()
        {
            // createdNew is false when another copy already holds this name.
            _mutex = new Mutex(true, "test", out var createdNew);
            if (!createdNew)
            {
                Environment.Exit(0);
            }
        }
    }
}
