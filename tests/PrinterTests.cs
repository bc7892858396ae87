/*
 * Supplies helpers that the adapter tests share: a plain white PNG as base64 made with Magick.NET,
 * and a fresh temp file set as TSCLIB_PORT. It also tests printer status and BMP conversion.
 */
using System;
using System.IO;
using ImageMagick;
using ImageProcessor;
using Printer.TSC;
using Xunit;

namespace Tests
{
    public class PrinterTests
    {
        internal static string MakeImage(uint width, uint height)
        {
            using (var image = new MagickImage(MagickColors.White, width, height))
            {
                return image.ToBase64(MagickFormat.Png);
            }
        }

        internal static string UsePort()
        {
            var portFile = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("TSCLIB_PORT", portFile);
            return portFile;
        }

        [Fact]
        public void StatusShowsWhetherPrinterIsConnected()
        {
            UsePort();
            var connected = new PrinterService().GetTscInfo();
            Assert.True(connected.Connection);
            Assert.Equal("TSC TE200", connected.Name);

            // Clearing the variable leaves no port, so the same call must report no connection.
            Environment.SetEnvironmentVariable("TSCLIB_PORT", null);
            Assert.False(new PrinterService().GetTscInfo().Connection);
        }

        [Fact]
        public void BmpIsRotatedAfterResize()
        {
            // A 400x200 image scaled to 200 wide would be 100 high; the expected height of 200
            // means the resized image was turned a quarter turn. The "BM" prefix is the bitmap
            // file signature.
            new ImageService().ConvertBase64ToBmpByteArray(MakeImage(400, 200), 200, out var bytes, out var height);

            Assert.Equal(200, height);
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));
        }
    }
}
