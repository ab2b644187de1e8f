using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// The game math page of the game parameters wizard: the payout percent, chosen from the
    /// game's predefined list or set on a free slider, whether it is used, and the natural-game
    /// flags.
    /// </summary>
    public class GameMathSettingsControl : XtraUserControl
    {
        private readonly CheckBox usePayoutPercentCheck = new CheckBox { Text = "Use payout percent", Dock = DockStyle.Top };
        private readonly CheckBox supportsNaturalGameCheck = new CheckBox { Text = "Natural game", Dock = DockStyle.Top, Enabled = false };
        private readonly ComboBox payoutPercentsCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly VerticalSettingsControl payoutSettingsControl = new VerticalSettingsControl { Caption = "Payout %", Dock = DockStyle.Left, Width = 120 };
        private readonly Panel probabilityMeasuresPanel = new Panel { Dock = DockStyle.Fill };
        private bool predefinedPayoutPercents;
        private bool supportsPayoutPercent;
        private double[] allowedPayoutPercents;

        public GameMathSettingsControl()
        {
            Controls.Add(this.probabilityMeasuresPanel);
            Controls.Add(this.payoutSettingsControl);
            Controls.Add(this.payoutPercentsCombo);
            Controls.Add(this.supportsNaturalGameCheck);
            Controls.Add(this.usePayoutPercentCheck);
            ClearSettings();
        }

        /// <summary>
        /// Back to a free slider with no predefined percents and nothing supported.
        /// </summary>
        public void ClearSettings()
        {
            AllowedPayoutPercents = null;
            PredefinedPayoutPercents = false;
            SupportsNaturalGame = false;
            SupportsPayoutPercent = false;
            UsePayoutPercent = false;
            ProbabilityMeasuresVisible = true;
        }

        public ValidityData PayoutPercentValueMask
        {
            get { return this.payoutSettingsControl.ValueMask; }
            set { this.payoutSettingsControl.ValueMask = value; }
        }

        /// <summary>
        /// True: the percent is picked from AllowedPayoutPercents; false: it is set on the slider.
        /// </summary>
        public bool PredefinedPayoutPercents
        {
            get { return this.predefinedPayoutPercents; }
            set
            {
                this.predefinedPayoutPercents = value;
                this.payoutPercentsCombo.Visible = value;
                this.payoutSettingsControl.Visible = !value;
            }
        }

        public double[] AllowedPayoutPercents
        {
            get { return this.allowedPayoutPercents; }
            set
            {
                this.allowedPayoutPercents = value;
                this.payoutPercentsCombo.Items.Clear();
                foreach (var percent in value ?? new double[0])
                {
                    this.payoutPercentsCombo.Items.Add(percent);
                }
            }
        }

        public bool ProbabilityMeasuresVisible
        {
            get { return this.probabilityMeasuresPanel.Visible; }
            set { this.probabilityMeasuresPanel.Visible = value; }
        }

        /// <summary>
        /// The slider used when no predefined percents are given.
        /// </summary>
        public Control PayoutSettingsControl
        {
            get { return this.payoutSettingsControl; }
        }

        public bool SupportsNaturalGame
        {
            get { return this.supportsNaturalGameCheck.Checked; }
            set { this.supportsNaturalGameCheck.Checked = value; }
        }

        /// <summary>
        /// A game that does not support a payout percent cannot have it switched on.
        /// </summary>
        public bool SupportsPayoutPercent
        {
            get { return this.supportsPayoutPercent; }
            set
            {
                this.supportsPayoutPercent = value;
                this.usePayoutPercentCheck.Enabled = value;
            }
        }

        public bool UsePayoutPercent
        {
            get { return this.usePayoutPercentCheck.Checked; }
            set { this.usePayoutPercentCheck.Checked = value; }
        }

        /// <summary>
        /// The chosen list entry (none when set to a value not in the list) or the slider's value.
        /// </summary>
        public double PayoutPercent
        {
            get
            {
                if (PredefinedPayoutPercents)
                {
                    return this.payoutPercentsCombo.SelectedItem is double percent ? percent : 0;
                }
                return this.payoutSettingsControl.Value;
            }
            set
            {
                if (PredefinedPayoutPercents)
                {
                    this.payoutPercentsCombo.SelectedItem = value;
                }
                else
                {
                    var percent = (int)System.Math.Round(value, System.MidpointRounding.AwayFromZero);
                    this.payoutSettingsControl.Value = System.Math.Max(this.payoutSettingsControl.Min, System.Math.Min(this.payoutSettingsControl.Max, percent));
                }
            }
        }
    }
}
