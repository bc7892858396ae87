/*
 * Prints a PCX image on the "TSC TE200" printer through TsclibDll by writing the bytes to a
 * temporary file, opening the port, sending label settings, downloading and placing the image,
 * printing one label, then closing the port and deleting the file; a second method reports whether
 * that port opens.
 */
using System;
using System.IO;

namespace Printer.TSC
{


    public class PrinterService
    {


        public void PrintImage(byte[] pcxImageByte, double ratio,string tempPath)
        {
            // The first 10 hex digits of a new GUID give a random file name.
            string tempName = $"{Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10)}.PCX";
            string tempFile = Path.Combine(tempPath, tempName);
            File.WriteAllBytes(tempFile, pcxImageByte);
           

            TsclibDll.openport("TSC TE200");                                       //Open Specified Printer Driver
            // Label height is 80 divided by ratio, rounded to an integer, so ratio 2 gives 80 mm
            // by 40 mm.
            TsclibDll.sendcommand($"SIZE 80 mm, {Convert.ToInt32(80/ratio)} mm");                              //Sets the label width and height
            TsclibDll.sendcommand("SPEED 4");                                      //Sets the printing speed
            TsclibDll.sendcommand("DENSITY 12");                                   //Sets the print density
            TsclibDll.sendcommand("DIRECTION 1");                                  //Sets the printout direction
            TsclibDll.clearbuffer();

            // The image is stored on the printer as "label.PCX", the name PUTPCX then draws at
            // 40,40.
            TsclibDll.downloadpcx(tempFile, "label.PCX");
            TsclibDll.sendcommand("PUTPCX 40,40,\"label.PCX\"");
            TsclibDll.printlabel("1", "1");                                        //Prints label
            TsclibDll.closeport();
            File.Delete(tempFile);

        }

        public TscPrinterInfo GetTscInfo()
        {

            // A nonzero return is taken as a successful open, and the port is closed again at
            // once.
            if (TsclibDll.openport("TSC TE200") != 0)
            {
                TsclibDll.closeport();
                return new TscPrinterInfo { Type="Tsc",Name="TSC TE200",Connection=true};
            }
            // Type and Name stay null when not connected.
            return new TscPrinterInfo { Connection = false };
        }
    }

    public class TscPrinterInfo
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public bool Connection { get; set; }
    }



}
