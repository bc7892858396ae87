using System;
using System.Linq;
using ImageMagick;

namespace ImageProcessor
{
    /// <summary>
    /// Resize with a height of 0 keeps the aspect ratio, deriving the height from maxWidth.
    /// </summary>
    public class ImageService
    {
        /// <summary>
        /// Converts the base64 image.
        /// </summary>
        /// <param name="base64Image">The base64 image.</param>
        /// <param name="maxWidth">Width to resize the image to.</param>
        /// <param name="resultByteArray">The byte array.</param>
        /// <param name="resultHeight">Height of the result.</param>
        public void ConvertBase64ToPcxByteArray(string base64Image, int maxWidth, out byte[] resultByteArray, out int resultHeight)
        {
            // Read from Bitmap Image
            using (MagickImage image = new MagickImage(Convert.FromBase64String(base64Image)))
            {
                //Resize the Image
                image.Resize((uint)maxWidth, 0);

                //Converting to PCX with Indexed based ColorType
                image.Format = MagickFormat.Pcx;
                image.ColorType = ColorType.Palette;
                // Bytes are taken only after format and palette are set, so they come out as
                // palette PCX.
                resultByteArray = image.ToByteArray();

                //Get the Image Height after Resized
                resultHeight = (int)image.Height;
            }
        }

        public void ConvertBase64ToBmpByteArray(string base64Image, int maxWidth, out byte[] resultByteArray, out int resultHeight)
        {
            // Read from Bitmap Image
            using (MagickImage image = new MagickImage(Convert.FromBase64String(base64Image)))
            {
                //Resize the Image
                image.Resize((uint)maxWidth, 0);

                //Converting to BMP with Bilevel ColorType
                image.Format = MagickFormat.Bmp;
                image.ColorType = ColorType.Bilevel;
                // Rotation comes after the resize, so the height read below is the scaled width.
                // For example, 400x200 at maxWidth 200 becomes 200x100, then 100x200 after
                // rotating, so the height reported is 200.
                image.Rotate(90);
                // Format, colour type and rotation must all be set before this call, because they
                // only shape the bytes written here.
                resultByteArray = image.ToByteArray();

                //Get the Image Height after Resized
                resultHeight = (int)image.Height;
            }
        }
    }
}
