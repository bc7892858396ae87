namespace Bookings.ONE.ReceptionAdapter
{
    public static partial class NotifyIconService
    {
        /// <summary>
        /// The tray icon, a blank 16x16 placeholder .ico as base64.
        /// </summary>
        private const string NotifyIconBase64Str = "AAABAAEAEBACAAEAAQCwAAAAFgAAACgAAAAQAAAAIAAAAAEAAQAAAAAAgAAAAAAAAAAAAAAAAgAAAAAAAAAAAAAA////AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA";
    }
}
