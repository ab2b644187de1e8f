// Stand-in for DevExpress WinForms appearance settings (DevExpress.Utils): only the members this program calls.
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>
    /// Colours, font style and text options of a control part.
    /// </summary>
    public class AppearanceObject
    {
        /// <summary>
        /// The background colour.
        /// </summary>
        public Color BackColor { get; set; } = Color.Empty;

        /// <summary>
        /// The border colour.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Empty;

        /// <summary>
        /// The font style added to the control's font.
        /// </summary>
        public FontStyle FontStyleDelta { get; set; }

        /// <summary>
        /// Which of the settings are used.
        /// </summary>
        public AppearanceOptions Options { get; } = new AppearanceOptions();

        /// <summary>
        /// How text is laid out.
        /// </summary>
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>
    /// Which appearance settings are used.
    /// </summary>
    public class AppearanceOptions
    {
        /// <summary>
        /// Whether BackColor is used.
        /// </summary>
        public bool UseBackColor { get; set; }

        /// <summary>
        /// Whether TextOptions are used.
        /// </summary>
        public bool UseTextOptions { get; set; }
    }

    /// <summary>
    /// How text is laid out.
    /// </summary>
    public class TextOptions
    {
        /// <summary>
        /// The horizontal alignment.
        /// </summary>
        public HorzAlignment HAlignment { get; set; }
    }
}
