// Stand-in for DevExpress WinForms forms, buttons, labels and groups (DevExpress.XtraEditors): only the members this program calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The form the program's WinForms forms derive from.
    /// </summary>
    public class XtraForm : Form
    {
    }

    /// <summary>
    /// The user control the program's WinForms controls derive from.
    /// </summary>
    public class XtraUserControl : UserControl
    {
    }

    /// <summary>
    /// A push button.
    /// </summary>
    public class SimpleButton : Button
    {
    }

    /// <summary>
    /// A captioned group of controls.
    /// </summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        /// <summary>
        /// Starts a designer initialization.
        /// </summary>
        public void BeginInit()
        {
            SuspendLayout();
        }

        /// <summary>
        /// Ends a designer initialization.
        /// </summary>
        public void EndInit()
        {
            ResumeLayout();
        }
    }

    /// <summary>
    /// How a label sizes itself to its text.
    /// </summary>
    public enum LabelAutoSizeMode
    {
        /// <summary>The label keeps its size.</summary>
        None,
        /// <summary>As Horizontal.</summary>
        Default,
        /// <summary>One line; the width follows the text.</summary>
        Horizontal,
        /// <summary>The text wraps at the width; the height follows the text.</summary>
        Vertical
    }

    /// <summary>
    /// Base of the DevExpress-style WinForms controls.
    /// </summary>
    public class BaseControl : Control
    {
    }

    /// <summary>
    /// Shows a text.
    /// </summary>
    public class LabelControl : BaseControl
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;

        /// <summary>
        /// Creates a label with a transparent background.
        /// </summary>
        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// How the label sizes itself to its text.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get => this.autoSizeMode;
            set
            {
                this.autoSizeMode = value;
                FitToText();
            }
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, Flags());
        }

        /// <summary>
        /// Fits the size to the new text.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitToText();
            Invalidate();
        }

        /// <summary>
        /// Fits the size to the new font.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitToText();
        }

        /// <summary>
        /// Fits the height to a new width when the text wraps.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this.autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                FitToText();
            }
        }

        private TextFormatFlags Flags()
        {
            return this.autoSizeMode == LabelAutoSizeMode.Vertical || this.autoSizeMode == LabelAutoSizeMode.None
                ? TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top
                : TextFormatFlags.SingleLine | TextFormatFlags.Left | TextFormatFlags.Top;
        }

        private void FitToText()
        {
            switch (this.autoSizeMode)
            {
                case LabelAutoSizeMode.Vertical:
                    int height = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(Math.Max(Width, 1), int.MaxValue), Flags()).Height;
                    if (Height != height)
                    {
                        Height = height;
                    }
                    break;
                case LabelAutoSizeMode.Default:
                case LabelAutoSizeMode.Horizontal:
                    Size size = TextRenderer.MeasureText(Text ?? string.Empty, Font, Size.Empty, Flags());
                    if (Size != size)
                    {
                        Size = size;
                    }
                    break;
            }
        }
    }
}
