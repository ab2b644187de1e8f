/*
 * Builds the bonus dialog in code and hands the entered values to GiveBonusAction. The title names
 * every player in logic.Players, and the wallet list comes from logic.Wallets. Clicking Give first
 * runs the static GiveBonusAction.Check, then awaits logic.Give, and closes the form only when the
 * result is loaded.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using BizLogic;
    using Helpers;

    /// <summary>
    /// The dialog of a bonus for one or more players: the wallet, the amount and a comment.
    /// </summary>
    class GiveBonusForm : Form
    {
        private readonly GiveBonusAction logic;
        private readonly ComboBox walletEdit;
        private readonly NumericUpDown amountEdit;
        private readonly TextBox commentEdit;
        private readonly Button giveButton;

        public GiveBonusForm(GiveBonusAction logic)
        {
            this.logic = logic;
            this.Text = "Give a bonus: " + string.Join(", ", logic.Players.Select(player => player.IdentifyName));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new System.Drawing.Size(360, 150);
            var walletLabel = new Label { Left = 12, Top = 16, Width = 80, Text = "Wallet" };
            // Items are bound through their Key and Value properties, so SelectedValue is the Key,
            // which OnGiveClick reads back as a BLBaseGUID.
            this.walletEdit = new ComboBox { Left = 100, Top = 12, Width = 248, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" };
            // The wallets are copied into a list once, so later changes to logic.Wallets do not
            // reach the combo.
            this.walletEdit.DataSource = logic.Wallets.ToList();
            var amountLabel = new Label { Left = 12, Top = 48, Width = 80, Text = "Amount" };
            // Minimum keeps the NumericUpDown default of 0, so the amount ranges from 0 to
            // 1,000,000,000 with two decimals.
            this.amountEdit = new NumericUpDown { Left = 100, Top = 44, Width = 248, DecimalPlaces = 2, Maximum = 1000000000m };
            var commentLabel = new Label { Left = 12, Top = 80, Width = 80, Text = "Comment" };
            this.commentEdit = new TextBox { Left = 100, Top = 76, Width = 248 };
            this.giveButton = new Button { Left = 192, Top = 112, Width = 75, Text = "Give" };
            // Setting DialogResult and CancelButton lets the Esc key close the dialog as well.
            var cancelButton = new Button { Left = 273, Top = 112, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.giveButton.Click += this.OnGiveClick;
            cancelButton.Click += (sender, e) => this.Close();
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] { walletLabel, this.walletEdit, amountLabel, this.amountEdit, commentLabel, this.commentEdit, this.giveButton, cancelButton });
        }

        private async void OnGiveClick(object sender, EventArgs e)
        {
            // The as-cast gives null when nothing is selected or the key is not a BLBaseGUID, and
            // Check receives that null.
            var walletId = this.walletEdit.SelectedValue as BLBaseGUID;
            var problem = GiveBonusAction.Check(walletId, this.amountEdit.Value);
            if (problem != null)
            {
                MessageHelper.ShowErrorMessage(problem);
                return;
            }

            // The button is disabled during the await so that a second click cannot send the bonus
            // twice. Every failure path below turns it back on.
            this.giveButton.Enabled = false;
            var result = await this.logic.Give(walletId, this.amountEdit.Value, this.commentEdit.Text);
            if (result.IsLoaded)
            {
                this.Close();
                return;
            }

            // A failure without logic errors shows no message here and only re-enables the button.
            // With errors, their codes are shown one per line.
            if (result.LogicErrors.Count > 0)
            {
                MessageHelper.ShowErrorMessage(string.Join("\n", result.LogicErrors.Select(error => error.Code)));
            }

            this.giveButton.Enabled = true;
        }
    }
}
