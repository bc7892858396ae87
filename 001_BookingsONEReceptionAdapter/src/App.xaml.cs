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
        private Mutex _m;

        public App()
        {
            // b is false when another copy already holds this name.
            _m = new Mutex(true, "test", out var b);
            if (!b)
            {
                Environment.Exit(0);
            }
        }
    }
}
