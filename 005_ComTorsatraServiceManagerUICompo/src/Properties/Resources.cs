/*
 * Holds the fixed English texts UIComponents shows: two confirmation questions and the filter
 * strings for image file dialogs. Being const, their values are copied into each calling assembly
 * when it builds, so changing one needs those assemblies rebuilt.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.Properties
{
    /// <summary>
    /// The texts of UIComponents' questions and file dialogs.
    /// </summary>
    public static class Resources
    {
        public const string DATA_WILL_BE_REPLACED_WITH_NEW_ONES_QUESTION = "The data will be replaced with the new ones. Continue?";

        public const string Q_CARD_CLOSE = "The card has unsaved changes. Close it without saving?";

        /// <summary>
        /// Each filter is a description, a pipe, then semicolon-separated patterns, the form
        /// FileDialog.Filter expects.
        /// </summary>
        public const string IMAGES_DIALOG_FILTER = "Image files (*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff;*.bmp;*.ico)|*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff;*.bmp;*.ico";

        public const string JPEG_DIALOG_FILTER = "JPEG files (*.jpg;*.jpeg)|*.jpg;*.jpeg";

        public const string PNG_DIALOG_FILTER = "PNG files (*.png)|*.png";

        public const string GIF_DIALOG_FILTER = "GIF files (*.gif)|*.gif";

        public const string TIFF_DIALOG_FILTER = "TIFF files (*.tif;*.tiff)|*.tif;*.tiff";

        public const string BMP_DIALOG_FILTER = "Bitmap files (*.bmp)|*.bmp";

        public const string EXIF_DIALOG_FILTER = "EXIF files (*.exif)|*.exif";

        public const string ICO_DIALOG_FILTER = "Icon files (*.ico)|*.ico";
    }
}
