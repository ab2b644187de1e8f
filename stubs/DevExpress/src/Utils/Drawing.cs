// Stand-in for DevExpress WinForms painters (DevExpress.Utils.Drawing): only the members this program calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    /// <summary>
    /// What a painter draws on: the graphics, its cache and the bounds.
    /// </summary>
    public class ObjectInfoArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds)
        {
            Cache = cache;
            Bounds = bounds;
        }

        /// <summary>
        /// The drawing cache.
        /// </summary>
        public GraphicsCache Cache { get; }

        /// <summary>
        /// The graphics to draw on.
        /// </summary>
        public Graphics Graphics => Cache.Graphics;

        /// <summary>
        /// Where to draw.
        /// </summary>
        public Rectangle Bounds { get; }
    }

    /// <summary>
    /// Draws a raised button face.
    /// </summary>
    public class ObjectPainter
    {
        /// <summary>
        /// Draws the object in e.Bounds.
        /// </summary>
        public virtual void DrawObject(ObjectInfoArgs e)
        {
            ControlPaint.DrawButton(e.Graphics, e.Bounds, ButtonState.Normal);
        }
    }

    /// <summary>
    /// Draws a flat button: a plain border.
    /// </summary>
    public class UltraFlatButtonObjectPainter : ObjectPainter
    {
        /// <summary>
        /// Draws the border in e.Bounds.
        /// </summary>
        public override void DrawObject(ObjectInfoArgs e)
        {
            Rectangle border = e.Bounds;
            border.Width--;
            border.Height--;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, border);
        }
    }

    /// <summary>
    /// A graphics with its drawing helpers.
    /// </summary>
    public class GraphicsCache
    {
        /// <summary>
        /// Creates the cache for a graphics.
        /// </summary>
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
            Paint = new GraphicsPaint();
        }

        /// <summary>
        /// The graphics.
        /// </summary>
        public Graphics Graphics { get; }

        /// <summary>
        /// Draws images.
        /// </summary>
        public GraphicsPaint Paint { get; }
    }

    /// <summary>
    /// Draws images.
    /// </summary>
    public class GraphicsPaint
    {
        /// <summary>
        /// Draws the source part of an image into the destination, greyed when not enabled.
        /// </summary>
        public void DrawImage(Graphics graphics, Image image, Rectangle destination, Rectangle source, bool enabled)
        {
            if (enabled)
            {
                graphics.DrawImage(image, destination, source, GraphicsUnit.Pixel);
                return;
            }
            using (var part = new Bitmap(source.Width, source.Height))
            {
                using (Graphics partGraphics = Graphics.FromImage(part))
                {
                    partGraphics.DrawImage(image, new Rectangle(Point.Empty, source.Size), source, GraphicsUnit.Pixel);
                }
                ControlPaint.DrawImageDisabled(graphics, part, destination.X, destination.Y, Color.Transparent);
            }
        }
    }
}
