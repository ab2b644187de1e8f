/*
 * Lets the user set an integer with a vertical slider or by typing. The text box mirrors the
 * slider on every change and moves the slider when its text passes validation. Min, Max,
 * TickFrequency and Value pass straight to the track bar, and ValueMask only adds a pattern check
 * on typed text.
 */
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI
{
    /// <summary>
    /// A captioned vertical slider with a text box beside it showing the same value; the text box
    /// accepts only text that matches ValueMask.
    /// </summary>
    public class VerticalSettingsControl : XtraUserControl
    {
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly TrackBar trackBar = new TrackBar { Orientation = Orientation.Vertical, Dock = DockStyle.Fill };
        private readonly TextBox valueBox = new TextBox { Dock = DockStyle.Bottom };
        private ValidityData valueMask;

        public VerticalSettingsControl()
        {
            Controls.Add(this.trackBar);
            Controls.Add(this.valueBox);
            Controls.Add(this.captionLabel);
            // When validated text changes the slider, this fires again and rewrites the text in
            // plain form; "007" becomes "7" unless the value was already 7.
            this.trackBar.ValueChanged += (sender, args) => this.valueBox.Text = this.trackBar.Value.ToString();
            this.valueBox.Validating += (sender, args) =>
            {
                int value;
                // Typed text fails if it does not match the mask after AddBeginAndEndSymbols, is
                // not an integer, or lies outside Min..Max. The mask check is skipped when
                // ValueMask is null.
                if ((this.valueMask != null && !System.Text.RegularExpressions.Regex.IsMatch(this.valueBox.Text, ValidityData.AddBeginAndEndSymbols(this.valueMask.RegExpMask)))
                    || !int.TryParse(this.valueBox.Text, out value) || value < Min || value > Max)
                {
                    // Cancelling keeps focus in the box until the text is valid, and the slider
                    // keeps its old value.
                    args.Cancel = true;
                    return;
                }
                this.trackBar.Value = value;
            };
            this.valueBox.Text = this.trackBar.Value.ToString();
        }

        public string Caption
        {
            get { return this.captionLabel.Text; }
            set { this.captionLabel.Text = value; }
        }

        public ValidityData ValueMask
        {
            get { return this.valueMask; }
            set { this.valueMask = value; }
        }

        public int Min
        {
            get { return this.trackBar.Minimum; }
            set { this.trackBar.Minimum = value; }
        }

        public int Max
        {
            get { return this.trackBar.Maximum; }
            set { this.trackBar.Maximum = value; }
        }

        public int TickFrequency
        {
            get { return this.trackBar.TickFrequency; }
            set { this.trackBar.TickFrequency = value; }
        }

        public int Value
        {
            get { return this.trackBar.Value; }
            // TrackBar throws on a value outside Min..Max here, whereas typed text is only
            // rejected.
            set { this.trackBar.Value = value; }
        }
    }

    /// <summary>
    /// A vertical settings slider drawn with a splitter line under its caption.
    /// </summary>
    public class VerticalSplitterSettingsControl : VerticalSettingsControl
    {
        public VerticalSplitterSettingsControl()
        {
            var splitter = new Label { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D };
            Controls.Add(splitter);
            // Moving the splitter to the front of the z-order makes it dock after the caption
            // label, so it sits just below it.
            splitter.BringToFront();
        }
    }
}
