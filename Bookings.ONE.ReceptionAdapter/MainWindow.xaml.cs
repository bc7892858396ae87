/*
 * Runs as a tray-resident window that registers the executable with registry helpers, starts a
 * local HTTP listener passing requests to Router.ProcessRequest, ensures its temp folders exist
 * and shows label printer details. A five-second timer re-reads printer info off the UI thread and
 * marshals the text updates back through the Dispatcher. Closing only hides the window, so the
 * process keeps serving until the tray exit callback calls Shutdown.
 */
using Bookings.ONE.ReceptionAdapter.WebServer;
using Printer.TSC;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace Bookings.ONE.ReceptionAdapter
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private const string WebServerUrl = "http://localhost:34631/";
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
        /// </summary>
        private Timer _timer = new Timer(5000);
        private readonly string _tempPath = Router.TempPath;
        private readonly string _tscTempPath = Router.TscTempPath;

        public MainWindow()
        {
            this.InitializeComponent();

            //启动修改注册表自启动
            var assembly = Assembly.GetExecutingAssembly();
            RegistryControl.RegisterBrowserStartApplicationProtocol("BookingsONEReception", "Bookings ONE Reception", assembly.Location);
            RegistryControl.RegisterRunOnStart(assembly.GetName().Name, assembly.Location);
            //右下角
            NotifyIconService.RegisterNotifyIcon(() =>
            {
                Application.Current.Shutdown();
            }, () =>
            {
                this.Show();
                this.WindowState = WindowState.Normal;
            });

            //打印机
            _timer.Elapsed += new ElapsedEventHandler(RefreshPrinterInfo);
            _timer.AutoReset = true;
            // Polling starts here, so the first tick may run before the constructor has finished;
            // it fires after 5000 ms.
            _timer.Enabled = true;
            //web server
            var webServer = new WebServerService(Router.ProcessRequest, new[] { WebServerUrl });
            webServer.Run();
            WebServerTextBox.Text = WebServerUrl;
            TempFolderTextBox.Text = _tempPath;
            if (!Directory.Exists(_tempPath))
                Directory.CreateDirectory(_tempPath);
            if (!Directory.Exists(_tscTempPath))
                Directory.CreateDirectory(_tscTempPath);

            var printer = GetPrinterInfo();
            PrinterNameTextBox.Text = printer.Name;
            PrinterTypeTextBox.Text = printer.Type;
            PrinterStatusTextBox.Text = printer.Connection ? "Connecting" : "Disconnected";
        }

        private void RefreshPrinterInfo(object source, ElapsedEventArgs e)
        {
            var printer = GetPrinterInfo();
            // Text boxes can only be touched on the UI thread, and Invoke blocks the timer thread
            // until the update runs.
            Dispatcher.Invoke(() =>
            {
                PrinterNameTextBox.Text = printer.Name;
                PrinterTypeTextBox.Text = printer.Type;
                PrinterStatusTextBox.Text = printer.Connection ? "Connecting" : "Disconnected";
            });
        }

        private TscPrinterInfo GetPrinterInfo()
        {
            // A fresh PrinterService is built on every call, so nothing is cached between ticks.
            return new PrinterService().GetTscInfo();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            this.Hide();
            // Cancelling keeps the window object alive for the tray's restore callback to Show
            // again.
            e.Cancel = true;
        }
    }
}
