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
        private static string MakeImage(uint width, uint height)
        {
            using (var image = new MagickImage(MagickColors.White, width, height))
            {
                return image.ToBase64(MagickFormat.Png);
            }
        }

        private static string UsePort()
        {
            var portFile = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("TSCLIB_PORT", portFile);
            return portFile;
        }

        [Fact]
        public void PrintsConvertedImageAsLabel()
        {
            var portFile = UsePort();
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

            new ImageService().ConvertBase64ToPcxByteArray(MakeImage(1280, 800), 640, out var bytes, out var height);
            new PrinterService().PrintImage(bytes, 640.0 / height, folder);

            var printed = File.ReadAllText(portFile);
            Assert.Contains("SIZE 80 mm, 50 mm\n", printed);
            Assert.Contains($"DOWNLOAD \"label.PCX\",{bytes.Length}\n", printed);
            Assert.Contains("PUTPCX 40,40,\"label.PCX\"\nPRINT 1,1\n", printed);
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void StatusShowsWhetherPrinterIsConnected()
        {
            UsePort();
            var connected = new PrinterService().GetTscInfo();
            Assert.True(connected.Connection);
            Assert.Equal("TSC TE200", connected.Name);

            Environment.SetEnvironmentVariable("TSCLIB_PORT", null);
            Assert.False(new PrinterService().GetTscInfo().Connection);
        }

        [Fact]
        public void BmpIsRotatedAfterResize()
        {
            new ImageService().ConvertBase64ToBmpByteArray(MakeImage(400, 200), 200, out var bytes, out var height);

            Assert.Equal(200, height);
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));
        }
    }
}
