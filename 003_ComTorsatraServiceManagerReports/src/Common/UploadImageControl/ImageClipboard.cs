using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    /// <summary>
    /// Puts an image on the clipboard and takes one from it, as encoded bytes.
    /// </summary>
    public static class ImageClipboard
    {
        public static bool ContainsImage()
        {
            return Clipboard.ContainsImage();
        }

        public static void SetData(byte[] image)
        {
            Clipboard.SetImage(image.ToImage());
        }

        /// <summary>
        /// The clipboard's image as PNG bytes; null when it holds none.
        /// </summary>
        public static byte[] GetData()
        {
            using (Image image = Clipboard.GetImage())
            {
                return image?.ToByteArray(ImageFormat.Png);
            }
        }
    }
}
