/*
 * Lays out the bank autocontrol group and the comfortable play group from docked WinForms controls
 * and exposes their state as properties for the wizard page to read and write. Typed text is
 * checked on Validating against the regex masks held in BankAmountMask and ChainMaxLengthMask.
 * Until a mask is set, any text passes. The loss-chain box is enabled only while the comfortable
 * play check is on; a user click and the ComfortablePlay setter both keep it in step. The numeric
 * getters never throw: a text that is not a number reads as zero.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Common;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    /// <summary>
    /// The autocontrol page of the game parameters wizard: the bank autocontrol (switch, available
    /// and reserved bank amounts) and the comfortable play loss-chain limit, each shown only when
    /// the game lets it be edited.
    /// </summary>
    public class AutocontrolControl : XtraUserControl
    {
        private readonly GroupBox autoControlGroup = new GroupBox { Text = "Bank autocontrol", Dock = DockStyle.Top, Height = 110 };
        private readonly CheckBox autoControlCheck = new CheckBox { Text = "Autocontrol", Dock = DockStyle.Top };
        private readonly TextBox bankAmountBox = new TextBox { Dock = DockStyle.Top };
        private readonly Label bankCurrencyLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label bankReservedLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly GroupBox comfortablePlayGroup = new GroupBox { Text = "Comfortable play", Dock = DockStyle.Top, Height = 70 };
        private readonly CheckBox comfortablePlayCheck = new CheckBox { Text = "Limit the loss chain", Dock = DockStyle.Top };
        private readonly TextBox chainMaxLengthBox = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// Null until the caller assigns the mask properties; Matches treats null as accept-all.
        /// </summary>
        private ValidityData bankAmountMask;
        private ValidityData chainMaxLengthMask;

        public AutocontrolControl()
        {
            // With DockStyle.Top, the control added last is docked first and takes the top edge.
            // So this order shows the check, then the amount box, currency label and reserved
            // label from top to bottom.
            this.autoControlGroup.Controls.Add(this.bankReservedLabel);
            this.autoControlGroup.Controls.Add(this.bankCurrencyLabel);
            this.autoControlGroup.Controls.Add(this.bankAmountBox);
            this.autoControlGroup.Controls.Add(this.autoControlCheck);
            this.comfortablePlayGroup.Controls.Add(this.chainMaxLengthBox);
            this.comfortablePlayGroup.Controls.Add(this.comfortablePlayCheck);
            // For the same reason, the autocontrol group is added last so that it sits above the
            // comfortable play group.
            Controls.Add(this.comfortablePlayGroup);
            Controls.Add(this.autoControlGroup);
            // Setting Cancel keeps focus in the box until its text matches the mask.
            this.bankAmountBox.Validating += (sender, args) => args.Cancel = !Matches(this.bankAmountMask, this.bankAmountBox.Text);
            this.chainMaxLengthBox.Validating += (sender, args) => args.Cancel = !Matches(this.chainMaxLengthMask, this.chainMaxLengthBox.Text);
            // CheckedChanged fires only on a real change, which is why the ComfortablePlay setter
            // also sets Enabled itself.
            this.comfortablePlayCheck.CheckedChanged += (sender, args) => this.chainMaxLengthBox.Enabled = this.comfortablePlayCheck.Checked;
        }

        public ValidityData BankAmountMask
        {
            get { return this.bankAmountMask; }
            set { this.bankAmountMask = value; }
        }

        public bool AutoControl
        {
            get { return this.autoControlCheck.Checked; }
            set { this.autoControlCheck.Checked = value; }
        }

        /// <summary>
        /// The available bank amount as typed; zero while the text is no number.
        /// </summary>
        public decimal BankAmount
        {
            get
            {
                decimal amount;
                // A comma is read as the decimal point, so "12,5" gives 12.5 in any culture.
                // "1,234.50" becomes "1.234.50", which does not parse, so it reads as 0.
                return decimal.TryParse(this.bankAmountBox.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? amount : 0m;
            }
        }

        public void SetBankAmount(decimal amount, string currencyCode)
        {
            // Written in the current culture; a culture whose decimal separator is a comma still
            // reads back correctly through the replacement above.
            this.bankAmountBox.Text = amount.ToString(CultureInfo.CurrentCulture);
            this.bankCurrencyLabel.Text = currencyCode;
        }

        /// <summary>
        /// The reserved amount is only shown, formatted for the server.
        /// </summary>
        public void SetBankReservedAmount(Money amount, IFormatProvider formatProvider)
        {
            this.bankReservedLabel.Text = "Reserved: " + amount.ToString(formatProvider);
        }

        /// <summary>
        /// When wallet transfers are restricted the bank amount cannot be changed here, only the
        /// autocontrol switch.
        /// </summary>
        public void EnableAutoControlSettings(bool restrictWalletTransfers)
        {
            // The switch is enabled whatever the restriction; only the amount box follows the
            // flag.
            this.autoControlCheck.Enabled = true;
            this.bankAmountBox.ReadOnly = restrictWalletTransfers;
        }

        public bool AutoControlVisible
        {
            get { return this.autoControlGroup.Visible; }
            set { this.autoControlGroup.Visible = value; }
        }

        public ValidityData ChainMaxLengthMask
        {
            get { return this.chainMaxLengthMask; }
            set { this.chainMaxLengthMask = value; }
        }

        /// <summary>
        /// The longest loss chain allowed; zero while the text is no number.
        /// </summary>
        public int ChainMaxLength
        {
            get
            {
                int length;
                // Parsed in the current culture, while the setter writes invariant digits; an
                // empty box reads as 0.
                return int.TryParse(this.chainMaxLengthBox.Text, out length) ? length : 0;
            }
            set { this.chainMaxLengthBox.Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Whether the game supports comfortable play, so that the limit can be switched.
        /// </summary>
        public bool ComfortablePlayEnabled
        {
            get { return this.comfortablePlayCheck.Enabled; }
            set { this.comfortablePlayCheck.Enabled = value; }
        }

        public bool ComfortablePlay
        {
            get { return this.comfortablePlayCheck.Checked; }
            set
            {
                // Setting Enabled here, not only through CheckedChanged, also covers assigning a
                // value equal to the current one, e.g. false onto an unchecked box still disables
                // the chain box.
                this.comfortablePlayCheck.Checked = value;
                this.chainMaxLengthBox.Enabled = value;
            }
        }

        public bool ComfortablePlayVisible
        {
            get { return this.comfortablePlayGroup.Visible; }
            set { this.comfortablePlayGroup.Visible = value; }
        }

        private static bool Matches(ValidityData mask, string text)
        {
            // A null text is matched as empty, and the mask is passed through
            // AddBeginAndEndSymbols before matching.
            return mask == null || System.Text.RegularExpressions.Regex.IsMatch(text ?? string.Empty, ValidityData.AddBeginAndEndSymbols(mask.RegExpMask));
        }
    }
}
