/*
 * Writes per-user registry entries: one lets a browser URL scheme launch an executable, the other
 * starts a program at sign-in. CreateSubKey opens existing keys, so repeated calls overwrite
 * values.
 */
using Microsoft.Win32;

namespace Bookings.ONE.ReceptionAdapter
{
    public static class RegistryControl
    {
        public static void RegisterBrowserStartApplicationProtocol(string protocolName, string urlName, string exeCommand)
        {
            using (var key = Registry.CurrentUser.CreateSubKey($@"Software\Classes\{protocolName}"))
            {
                key.SetValue("", $"URL:{urlName}");
                key.SetValue("URL Protocol", "");
                // Windows substitutes the clicked URL for %1, and the quotes keep it as one
                // argument.
                using (var command = key.CreateSubKey(@"shell\open\command"))
                    command.SetValue("", $"\"{exeCommand}\" \"%1\"");
            }
        }

        public static void RegisterRunOnStart(string assemblyName, string assemblyLocation)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                key.SetValue(assemblyName, $"\"{assemblyLocation}\"");
        }
    }
}
