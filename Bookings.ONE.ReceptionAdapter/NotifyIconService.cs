/*
 * Shows a tray icon whose context menu lists Resume then Close, each calling the matching callback
 * passed in; double-clicking the icon also calls the resume callback.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Bookings.ONE.ReceptionAdapter
{
    public static partial class NotifyIconService
    {
        public static void RegisterNotifyIcon(Action closeButtonClick, Action resumeButtonClick)
        {
            var closeMenuItem = new MenuItem { Text = "Close" };
            closeMenuItem.Click += (sender, args) => closeButtonClick();

            var resumeMenuItem = new MenuItem { Text = "Resume" };
            resumeMenuItem.Click += (sender, args) => resumeButtonClick();

            // The icon image comes from decoding NotifyIconBase64Str; a malformed string throws
            // FormatException before the icon is created.
            var bytes = Convert.FromBase64String(NotifyIconBase64Str);
            var notifyIcon = new NotifyIcon
            {
                Icon = new Icon(new MemoryStream(bytes)),
                Visible = true,
                ContextMenu = new ContextMenu(new[]
                {
                    resumeMenuItem, closeMenuItem
                })
            };
            notifyIcon.DoubleClick += (sender, args) => resumeButtonClick();
        }
    }
}
