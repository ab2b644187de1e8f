// Stand-in for DevExpress WinForms editor painting (DevExpress.XtraEditors.Drawing, .ViewInfo): only the members this program calls.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// What an editor button is drawn with.
    /// </summary>
    public class EditorButtonObjectInfoArgs : ObjectInfoArgs
    {
        /// <summary>
        /// Creates the arguments for one button.
        /// </summary>
        public EditorButtonObjectInfoArgs(GraphicsCache cache, EditorButton button, Rectangle bounds)
            : base(cache, bounds)
        {
            Button = button;
        }

        /// <summary>
        /// The button.
        /// </summary>
        public EditorButton Button { get; }

        /// <summary>
        /// Whether the button has an image.
        /// </summary>
        public bool IsImageExists => Button.Image != null;

        /// <summary>
        /// The size of the button's image.
        /// </summary>
        public Size ImageSize => Button.Image?.Size ?? Size.Empty;
    }

    /// <summary>
    /// Draws an editor button: its face with an object painter, then what its Kind shows.
    /// </summary>
    public class EditorButtonPainter
    {
        private readonly ObjectPainter buttonPainter;

        /// <summary>
        /// Creates the painter with the painter of the button face.
        /// </summary>
        public EditorButtonPainter(ObjectPainter buttonPainter)
        {
            this.buttonPainter = buttonPainter;
        }

        /// <summary>
        /// Draws the button.
        /// </summary>
        public void DrawObject(EditorButtonObjectInfoArgs e)
        {
            this.buttonPainter.DrawObject(e);
            Rectangle content = Rectangle.Inflate(e.Bounds, -2, -2);
            Size imageSize = e.IsImageExists ? e.ImageSize : content.Size;
            var rect = new Rectangle(
                content.X + (content.Width - imageSize.Width) / 2,
                content.Y + (content.Height - imageSize.Height) / 2,
                imageSize.Width,
                imageSize.Height);
            DrawKindImage(e, rect);
        }

        /// <summary>
        /// Draws what the button's Kind shows: its image, or three dots.
        /// </summary>
        protected virtual void DrawKindImage(EditorButtonObjectInfoArgs e, Rectangle rect)
        {
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                if (e.IsImageExists)
                {
                    e.Graphics.DrawImage(e.Button.Image, rect);
                }
                return;
            }
            TextRenderer.DrawText(e.Graphics, "...", SystemFonts.DefaultFont, e.Bounds, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>
    /// Draws the buttons of a button editor with the painter its view info creates.
    /// </summary>
    public class ButtonEditPainter
    {
        /// <summary>
        /// Draws the buttons side by side in the area, from the right.
        /// </summary>
        internal void DrawButtons(Graphics graphics, ButtonEditViewInfo viewInfo, Rectangle area)
        {
            var item = viewInfo.Item as RepositoryItemButtonEdit;
            if (item == null)
            {
                return;
            }
            EditorButtonPainter painter = viewInfo.ButtonPainter;
            var cache = new GraphicsCache(graphics);
            int width = area.Height;
            int x = area.Right;
            foreach (EditorButton button in item.Buttons)
            {
                x -= width;
                painter.DrawObject(new EditorButtonObjectInfoArgs(cache, button, new Rectangle(x, area.Y, width, area.Height)));
            }
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Repository;

    /// <summary>
    /// The drawing state of a button editor: its settings and its button painter.
    /// </summary>
    public class ButtonEditViewInfo
    {
        private EditorButtonPainter buttonPainter;

        /// <summary>
        /// Creates the view info for the editor's settings.
        /// </summary>
        public ButtonEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        /// <summary>
        /// The editor's settings.
        /// </summary>
        public RepositoryItem Item { get; }

        /// <summary>
        /// The painter of the buttons, created once.
        /// </summary>
        internal EditorButtonPainter ButtonPainter => this.buttonPainter ?? (this.buttonPainter = CreateButtonPainter());

        /// <summary>
        /// Creates the painter of the buttons.
        /// </summary>
        protected virtual EditorButtonPainter CreateButtonPainter()
        {
            return new EditorButtonPainter(new ObjectPainter());
        }
    }
}
