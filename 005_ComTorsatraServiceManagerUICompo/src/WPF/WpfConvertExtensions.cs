using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    /// <summary>
    /// Turns System.Drawing colours, font styles and images, which formatters produce, into their WPF
    /// counterparts.
    /// </summary>
    public static class WpfConvertExtensions {
        public static Color ConvertColor(this System.Drawing.Color color) {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// A frozen brush, so it can be used from any thread.
        /// </summary>
        public static Brush ConvertColorToBrush(this System.Drawing.Color color) {
            var brush = new SolidColorBrush(color.ConvertColor());
            brush.Freeze();
            return brush;
        }

        /// <summary>
        /// Bold gives a bold weight; every other style gives the normal weight.
        /// </summary>
        public static FontWeight ConvertFontStyleToFontWeight(this System.Drawing.FontStyle fontStyle) {
            return (fontStyle & System.Drawing.FontStyle.Bold) != 0 ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// A frozen bitmap made from the image's PNG form.
        /// </summary>
        public static ImageSource ConvertImage(this System.Drawing.Image image) {
            using (var stream = new MemoryStream()) {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
        }
    }
}
