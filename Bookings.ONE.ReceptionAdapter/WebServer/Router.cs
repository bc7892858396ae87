using System;
using System.IO;
using System.Net;
using ImageProcessor;
using Printer.TSC;

namespace Bookings.ONE.ReceptionAdapter.WebServer
{
    public static class Router
    {
        public static readonly string TempPath = Path.Combine(Path.GetTempPath(), "BookingsONEReceptionAdapter");
        public static readonly string TscTempPath = Path.Combine(TempPath, "TSC");

        // 80 mm at the TE200's 8 dots per mm.
        private const int LabelWidth = 640;

        /// <summary>
        /// POST /print takes the label image as base64 text and prints it; any other request, or one
        /// that can't be printed, is answered with the reason.
        /// </summary>
        public static string ProcessRequest(HttpListenerRequest request)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/print")
                return "Not found";
            string base64Image;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                base64Image = reader.ReadToEnd();
            try
            {
                new ImageService().ConvertBase64ToPcxByteArray(base64Image, LabelWidth, out var bytes, out var height);
                new PrinterService().PrintImage(bytes, (double)LabelWidth / height, TscTempPath);
                return "OK";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
