using System;
using System.Globalization;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// The jackpots page of the game parameters wizard: the total share of the bets that goes to
    /// the game's jackpots and the grid of its jackpots; a double click on a row opens it.
    /// </summary>
    public class JackpotsSettingsControl : XtraUserControl
    {
        private readonly TextBox totalJackpotsBox = new TextBox { Dock = DockStyle.Top };
        private readonly GridControl gridControl = new GridControl { Dock = DockStyle.Fill, ReadOnly = true };
        private ValidityData totalJackpotsMask;
        private double totalJackpots;
        private IFormatProvider formatProvider;

        public JackpotsSettingsControl()
        {
            Controls.Add(this.gridControl);
            Controls.Add(this.totalJackpotsBox);
            Controls.Add(new Label { Text = "Total jackpots %", Dock = DockStyle.Top, AutoSize = true });
            this.totalJackpotsBox.Validating += (sender, args) =>
            {
                double total;
                if ((this.totalJackpotsMask != null && !System.Text.RegularExpressions.Regex.IsMatch(this.totalJackpotsBox.Text, ValidityData.AddBeginAndEndSymbols(this.totalJackpotsMask.RegExpMask)))
                    || !double.TryParse(this.totalJackpotsBox.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out total))
                {
                    args.Cancel = true;
                    return;
                }
                TotalJackpots = total;
            };
            this.gridControl.CellDoubleClick += (sender, args) =>
            {
                if (args.RowIndex >= 0 && OnOpenLink != null)
                {
                    OnOpenLink(this.gridControl.Rows[args.RowIndex].DataBoundItem as BLJackpotSettings);
                }
            };
            this.gridControl.CellFormatting += (sender, args) =>
            {
                if (args.Value is IFormattable formattable && this.formatProvider != null)
                {
                    args.Value = formattable.ToString(null, this.formatProvider);
                    args.FormattingApplied = true;
                }
            };
        }

        /// <summary>
        /// Raised when the total share changes.
        /// </summary>
        public event Action JackpotChanged;

        /// <summary>
        /// Called with the jackpot of the row the user opens.
        /// </summary>
        public Action<BLJackpotSettings> OnOpenLink { get; set; }

        public GridControl GridControl
        {
            get { return this.gridControl; }
        }

        /// <summary>
        /// The jackpots shown in the grid.
        /// </summary>
        public object DataSource
        {
            get { return this.gridControl.DataSource; }
            set { this.gridControl.DataSource = value == null || value is System.Collections.IList ? value : new System.Collections.Generic.List<BLJackpotSettings>((System.Collections.Generic.IEnumerable<BLJackpotSettings>)value); }
        }

        public ValidityData TotalJackpotsMask
        {
            get { return this.totalJackpotsMask; }
            set { this.totalJackpotsMask = value; }
        }

        /// <summary>
        /// The total share in percent; setting it raises JackpotChanged.
        /// </summary>
        public double TotalJackpots
        {
            get { return this.totalJackpots; }
            set
            {
                this.totalJackpots = value;
                this.totalJackpotsBox.Text = value.ToString(CultureInfo.CurrentCulture);
                JackpotChanged?.Invoke();
            }
        }

        /// <summary>
        /// Amounts in the grid are written the server's way.
        /// </summary>
        public void SetFormatProvider(IFormatProvider provider)
        {
            this.formatProvider = provider;
        }
    }
}
