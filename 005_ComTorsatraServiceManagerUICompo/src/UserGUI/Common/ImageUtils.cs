/*
 * Helpers for System.Drawing images: they convert to and from byte arrays, shrink images to fit a
 * bounding box while keeping proportions, and pick files through open and save dialogs. Resize
 * uses CalcRatio to get one shrink factor per axis and takes the smaller factor so both sides fit.
 * Only then does ScaleImage draw a new bitmap. An image already within bounds is returned
 * unchanged, never enlarged. The save dialog's filter and default extension come from the
 * requested format.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.UIComponents.Properties;
using Resources = Com.Torsatra.ServiceManager.UIComponents.Properties.Resources;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common
{
    public static class ImageUtils
    {
        /// <summary>
        /// The image is encoded in imageFormat into a memory buffer. ToArray returns a copy, so the
        /// result outlives the disposed stream.
        /// </summary>
        public static byte[] ToByteArray(this Image image, ImageFormat imageFormat)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, imageFormat);
                return stream.ToArray();
            }
        }

        public static Image ToImage(this byte[] bytes)
        {
            // The stream is left open because an Image loaded with FromStream needs its stream to
            // stay readable for as long as the image is used.
            var ms = new MemoryStream(bytes);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Returns the shrink factor for one axis: 1 when the image already fits, otherwise
        /// maxDim/imageDim. For example, 800 against a limit of 400 gives 0.5. A limit of 0 gives
        /// 0, and the later Bitmap of size 0 throws ArgumentException.
        /// </summary>
        private static decimal CalcRatio(int imageDim, int maxDim)
        {
            if (imageDim > maxDim)
            {
                return (decimal) maxDim/imageDim;
            }
            return 1;
        }

        private static Image ScaleImage(Image image, int width, int height)
        {
            // Indexed pixel formats are replaced by 32bpp ARGB because Graphics.FromImage cannot
            // draw on an indexed bitmap.
            var bmp = new Bitmap(width, height,
                (image.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : image.PixelFormat);
            // Resolution and metadata property items are copied so the result keeps the source's
            // DPI and tags.
            bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            foreach (var propertyItem in image.PropertyItems)
            {
                bmp.SetPropertyItem(propertyItem);
            }
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                // SourceCopy writes pixels, alpha included, straight over the cleared transparent
                // background instead of blending them.
                graphics.Clear(Color.Transparent);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(image, 0, 0, width, height);
            }

            return bmp;
        }

        public static Image Resize(Image image, int maxWidth, int maxHeight)
        {
            decimal ratio = CalcRatio(image.Width, maxWidth);
            decimal ratio2 = CalcRatio(image.Height, maxHeight);

            if (ratio == 1 && ratio2 == 1)
            {
                // The same instance is returned, not a copy, so disposing the result also disposes
                // the caller's original image.
                return image;
            }

            // The smaller ratio is taken so both sides fit. A 1000x500 image into 400x400 gives
            // ratios 0.4 and 0.8, so the scale is 0.4 and the result is 400x200.
            decimal scale = Math.Min(ratio, ratio2);

            // Math.Round on a decimal uses banker's rounding, so an exact .5 goes to the even
            // neighbour.
            int width = Convert.ToInt32(Math.Round(image.Width * scale));
            int height = Convert.ToInt32(Math.Round(image.Height * scale));

            return ScaleImage(image, width, height);
        }

        public static Image OpenDialogImage()
        {
            string fileName = OpenDialogImageFile();

            // Returns null when the dialog is cancelled. Image.FromFile keeps the file locked
            // while the returned image exists.
            return string.IsNullOrEmpty(fileName) ? null : Image.FromFile(fileName);
        }

        public static string OpenDialogImageFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Filter = Resources.IMAGES_DIALOG_FILTER };

            return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
        }

        public static string[] OpenImagesDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Filter = Resources.IMAGES_DIALOG_FILTER, Multiselect = true };

            // A cancelled dialog gives an empty array, never null.
            return (openFileDialog.ShowDialog() != DialogResult.OK) ? new string[0] : openFileDialog.FileNames;
        }

        /// <summary>
        /// The chosen format selects the dialog filter, and the file is then saved by
        /// Image.Save(path, imageFormat), which encodes it in that format.
        /// </summary>
        public static void SaveDialogImage(this Image image, ImageFormat imageFormat, string fileName = null)
        {
            // Each supported format maps to one resource string that serves as both the dialog's
            // DefaultExt and its Filter. Any other format, such as Emf or Wmf, throws before a
            // dialog opens.
            string defaultExt;
            // ImageFormat.Equals compares format GUIDs, so a format read from a loaded image's
            // RawFormat also matches these static instances.
            if (imageFormat.Equals(ImageFormat.Jpeg))
            {
                defaultExt = Resources.JPEG_DIALOG_FILTER;
            }
            else if (imageFormat.Equals(ImageFormat.Png))
            {
                defaultExt = Resources.PNG_DIALOG_FILTER;
            }
            else if (imageFormat.Equals(ImageFormat.Gif))
            {
                defaultExt = Resources.GIF_DIALOG_FILTER;
            }
            else if (imageFormat.Equals(ImageFormat.Tiff))
            {
                defaultExt = Resources.TIFF_DIALOG_FILTER;
            }
            else if (imageFormat.Equals(ImageFormat.Bmp))
            {
                defaultExt = Resources.BMP_DIALOG_FILTER;
            }
            else if (imageFormat.Equals(ImageFormat.Exif))
            {
                defaultExt = Resources.EXIF_DIALOG_FILTER;
            }
            else if (imageFormat.Equals(ImageFormat.Icon))
            {
                defaultExt = Resources.ICO_DIALOG_FILTER;
            }
            else
            {
                throw new Exception("Unsupported imageFormat: " + imageFormat);
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = fileName,
                DefaultExt = defaultExt,
                AddExtension = true,
                Filter = defaultExt
            };

            // Nothing is written when the dialog is cancelled.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                image.Save(saveFileDialog.FileName, imageFormat);
            }
        }
    }
}
