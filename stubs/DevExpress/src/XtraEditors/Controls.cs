// Stand-in for DevExpress WinForms editor parts (DevExpress.XtraEditors.Controls): only the members this program calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// What an editor button shows.
    /// </summary>
    public enum ButtonPredefines
    {
        /// <summary>Three dots.</summary>
        Ellipsis,
        /// <summary>The button's Image.</summary>
        Glyph
    }

    /// <summary>
    /// The border of an editor.
    /// </summary>
    public enum BorderStyles
    {
        /// <summary>The default border.</summary>
        Default,
        /// <summary>No border.</summary>
        NoBorder
    }

    /// <summary>
    /// A button of a button editor.
    /// </summary>
    public class EditorButton
    {
        /// <summary>
        /// What the button shows.
        /// </summary>
        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;

        /// <summary>
        /// The image shown by a Glyph button.
        /// </summary>
        public Image Image { get; set; }
    }

    /// <summary>
    /// Raised when a link editor's link is clicked; Handled stops it from being opened.
    /// </summary>
    public class OpenLinkEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the link.
        /// </summary>
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        /// <summary>
        /// The link.
        /// </summary>
        public object EditValue { get; set; }

        /// <summary>
        /// Set to true to stop the link from being opened.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Delegate of HyperLinkEdit.OpenLink.
    /// </summary>
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>
    /// Picks image file formats.
    /// </summary>
    public static class ByteImageConverter
    {
        /// <summary>
        /// PNG for images with transparency or a palette, JPEG for the others.
        /// </summary>
        public static ImageFormat GetImageFormatByPixelFormat(Bitmap bitmap)
        {
            PixelFormat format = bitmap.PixelFormat;
            if (Image.IsAlphaPixelFormat(format) || (format & PixelFormat.Indexed) != 0)
            {
                return ImageFormat.Png;
            }
            return ImageFormat.Jpeg;
        }
    }
}
