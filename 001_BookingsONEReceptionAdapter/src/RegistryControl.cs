using Microsoft.Win32;

namespace Bookings.ONE.ReceptionAdapter
{
    public static class RegistryControl
    {
        public static void RegisterBrowserStartApplicationProtocol(string protocolName, string urlName, string exeCommand)
        {
        }

        public static void RegisterRunOnStart(string assemblyName, string assemblyLocation)
        {
        }
    }
}
