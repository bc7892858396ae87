/*
 * Declares entry points into the native TSCLIB.dll through P/Invoke; each takes plain strings and
 * returns an int, and because no CharSet is given, the strings are marshalled as ANSI, so text
 * outside the system code page can't pass through unchanged.
 */
using System.Runtime.InteropServices;

namespace Printer.TSC
{
    /// <summary>
    /// Calls into the TSC driver library TSCLIB.dll.
    /// </summary>
    public static class TsclibDll
    {
        [DllImport("TSCLIB.dll")]
        public static extern int openport(string printerName);

        [DllImport("TSCLIB.dll")]
        public static extern int sendcommand(string command);

        [DllImport("TSCLIB.dll")]
        public static extern int clearbuffer();

        [DllImport("TSCLIB.dll")]
        public static extern int downloadpcx(string fileName, string imageName);

        [DllImport("TSCLIB.dll")]
        public static extern int printlabel(string set, string copy);

        [DllImport("TSCLIB.dll")]
        public static extern int closeport();
    }
}
