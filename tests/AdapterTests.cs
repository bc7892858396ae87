/*
 * Drives the adapter end to end through HTTP. A static constructor starts one shared web server on
 * a fixed localhost port with Router.ProcessRequest as the responder. Each print test first points
 * TSCLIB_PORT at a fresh temp file, posts to the server, and then reads that file to see what
 * reached the printer. The other tests check the registry entries for the browser protocol and
 * run-on-start, removing them afterwards, and check that the tray icon registers.
 */
using System;
using System.IO;
using System.Net;
using Bookings.ONE.ReceptionAdapter;
using Bookings.ONE.ReceptionAdapter.WebServer;
using ImageProcessor;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class AdapterTests
    {
        private const string WebServerUrl = "http://localhost:34631/";

        /// <summary>
        /// Runs once before the first test in the class, so every test shares the one listener. Run
        /// returns at once, and the TSC folder must already exist for prints to succeed.
        /// </summary>
        static AdapterTests()
        {
            // Joined as MainWindow joins it, which also creates the TSC folder.
            Directory.CreateDirectory(Router.TscTempPath);
            new WebServerService(Router.ProcessRequest, new[] { WebServerUrl }).Run();
        }

        [Fact]
        public void PrintsPostedImageAsLabel()
        {
            var portFile = PrinterTests.UsePort();
            var image = PrinterTests.MakeImage(1280, 800);
            // Converting the same image separately gives the byte count that the DOWNLOAD line
            // must announce.
            new ImageService().ConvertBase64ToPcxByteArray(image, 640, out var bytes, out _);

            Assert.Equal("OK", new WebClient().UploadString(WebServerUrl + "print", image));

            var printed = File.ReadAllText(portFile);
            // 80 by 50 mm keeps the 1.6 proportion of the 1280x800 source, the same as 80/50.
            Assert.Contains("SIZE 80 mm, 50 mm\n", printed);
            Assert.Contains($"DOWNLOAD \"label.PCX\",{bytes.Length}\n", printed);
            Assert.Contains("PUTPCX 40,40,\"label.PCX\"\nPRINT 1,1\n", printed);
            // The temporary PCX file must be gone once the request has been answered.
            Assert.Empty(Directory.GetFiles(Router.TscTempPath));
        }

        [Fact]
        public void AnswersWhatItCannotServeWithReason()
        {
            var portFile = PrinterTests.UsePort();

            // An empty body can't be converted, so the caught exception's message comes back in
            // place of "OK".
            Assert.NotEqual("OK", new WebClient().UploadString(WebServerUrl + "print", ""));
            Assert.Equal("Not found", new WebClient().DownloadString(WebServerUrl + "other"));
            // The port file from GetTempFileName starts empty, so any write by a failed request
            // would show here.
            Assert.Equal("", File.ReadAllText(portFile));
        }

        [Fact]
        public void RegistersProtocolAndRunOnStart()
        {
            // The GUID suffix keeps the keys apart from real entries and from earlier runs.
            var name = "Test" + Guid.NewGuid().ToString("N");
            RegistryControl.RegisterBrowserStartApplicationProtocol(name, "Test Reception", "/apps/test.exe");
            RegistryControl.RegisterRunOnStart(name, "/apps/test.exe");

            var classes = Registry.CurrentUser.OpenSubKey($@"Software\Classes\{name}");
            // Opened writable so that the finally block can delete the value.
            var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            try
            {
                Assert.Equal("URL:Test Reception", classes.GetValue(""));
                Assert.Equal("", classes.GetValue("URL Protocol"));
                // The quoted %1 receives the URL that the browser hands to the protocol handler.
                Assert.Equal("\"/apps/test.exe\" \"%1\"", classes.OpenSubKey(@"shell\open\command").GetValue(""));
                Assert.Equal("\"/apps/test.exe\"", run.GetValue(name));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree($@"Software\Classes\{name}");
                run.DeleteValue(name);
            }
        }
    }

    public class TrayTests
    {
        [Fact]
        public void RegistersNotifyIcon()
        {
            // Passes if registering with two no-op callbacks doesn't throw.
            NotifyIconService.RegisterNotifyIcon(() => { }, () => { });
        }
    }
}
