/*
 * Builds the remote activity dialog entirely in code, stacking labelled rows from top to bottom
 * with a running offset. Save first validates through the static
 * AddRemoteActivityActionLogic.Check and stops with an error message if a problem is returned.
 * Otherwise it awaits logic.Add with every field. The dialog closes when the result is loaded;
 * otherwise it shows the logic error codes and lets the user try again. The remote system and
 * wallet lists are snapshots of the logic's collections, taken when the dialog is built.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Com.Torsatra.ServiceManager.BizLogic;
    using Com.Torsatra.ServiceManager.Helpers;
    using Com.Torsatra.ServiceManager.Reports.Common;

    /// <summary>
    /// The dialog of a player's remote activity: the remote system, the activity, the wallet, the
    /// amount, bets, bonus bets, wins and house revenue, and a comment.
    /// </summary>
    class AddRemoteActivityForm : Form
    {
        private readonly AddRemoteActivityActionLogic logic;
        private readonly ComboBox remoteSystemEdit;
        private readonly TextBox activityEdit;
        private readonly ComboBox walletEdit;
        private readonly NumericUpDown amountEdit;
        private readonly NumericUpDown betsEdit;
        private readonly NumericUpDown bonusBetsEdit;
        private readonly NumericUpDown winsEdit;
        private readonly NumericUpDown houseRevenueEdit;
        private readonly TextBox commentEdit;
        private readonly Button saveButton;
        /// <summary>
        /// Y position of the next row: it starts at 12 and grows by 32 per row, so after the nine
        /// rows it is 12 + 9 × 32 = 300.
        /// </summary>
        private int top = 12;

        public AddRemoteActivityForm(AddRemoteActivityActionLogic logic)
        {
            this.logic = logic;
            this.Text = "Remote activity: " + logic.Player.IdentifyName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new System.Drawing.Size(360, 368);
            // A DropDownList style keeps the user to the listed systems, each shown by its
            // RemoteSystemName.
            this.remoteSystemEdit = this.AddRow("Remote system", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "RemoteSystemName" });
            this.remoteSystemEdit.DataSource = logic.RemoteSystems.ToList();
            this.activityEdit = this.AddRow("Activity", new TextBox());
            // Each wallet item shows its Value, and its Key is what SelectedValue returns, which
            // OnSaveClick reads as a BLBaseGUID.
            this.walletEdit = this.AddRow("Wallet", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" });
            this.walletEdit.DataSource = logic.Wallets.ToList();
            // Each call makes a new control, so the five amount rows never share one.
            this.amountEdit = this.AddRow("Amount", AmountEdit());
            this.betsEdit = this.AddRow("Bets", AmountEdit());
            this.bonusBetsEdit = this.AddRow("Bonus bets", AmountEdit());
            this.winsEdit = this.AddRow("Wins", AmountEdit());
            this.houseRevenueEdit = this.AddRow("House revenue", AmountEdit());
            this.commentEdit = this.AddRow("Comment", new TextBox());
            // The buttons sit 8 pixels below the last row, at 308 with nine rows, inside the
            // 368-pixel client height.
            this.saveButton = new Button { Left = 192, Top = this.top + 8, Width = 75, Text = "Save" };
            var cancelButton = new Button { Left = 273, Top = this.top + 8, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.saveButton.Click += this.OnSaveClick;
            cancelButton.Click += (sender, e) => this.Close();
            // Pressing Esc triggers the Cancel button, which closes the dialog with
            // DialogResult.Cancel.
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] { this.saveButton, cancelButton });
        }

        /// <summary>
        /// Amounts have two decimals and go from minus to plus one billion, so negative entries are
        /// accepted; each starts at 0.
        /// </summary>
        private static NumericUpDown AmountEdit()
        {
            return new NumericUpDown { DecimalPlaces = 2, Minimum = -1000000000m, Maximum = 1000000000m };
        }

        /// <summary>
        /// The label is nudged 4 pixels down to line up with the edit. The edit spans x 100 to 348.
        /// The control comes back with its own type so the caller can keep it in a typed field.
        /// </summary>
        private T AddRow<T>(string caption, T edit) where T : Control
        {
            this.Controls.Add(new Label { Left = 12, Top = this.top + 4, Width = 88, Text = caption });
            edit.Left = 100;
            edit.Top = this.top;
            edit.Width = 248;
            this.Controls.Add(edit);
            this.top += 32;
            return edit;
        }

        private async void OnSaveClick(object sender, EventArgs e)
        {
            // With nothing selected, or an item of another type, these are null, and Check
            // receives them that way.
            var remoteSystem = this.remoteSystemEdit.SelectedItem as BLRemoteSystemInfo;
            var walletId = this.walletEdit.SelectedValue as BLBaseGUID;
            var problem = AddRemoteActivityActionLogic.Check(remoteSystem, this.activityEdit.Text, walletId);
            if (problem != null)
            {
                MessageHelper.ShowErrorMessage(problem);
                return;
            }

            // Save is disabled while Add is awaited so a second click cannot start a second add;
            // it is enabled again only on failure.
            this.saveButton.Enabled = false;
            var result = await this.logic.Add(remoteSystem, this.activityEdit.Text, walletId, this.amountEdit.Value, this.betsEdit.Value,
                this.bonusBetsEdit.Value, this.winsEdit.Value, this.houseRevenueEdit.Value, this.commentEdit.Text);
            if (result.IsLoaded)
            {
                this.Close();
                return;
            }

            // A failed result with no logic errors shows no message; Save simply becomes clickable
            // again. Several error codes are shown one per line.
            if (result.LogicErrors.Count > 0)
            {
                MessageHelper.ShowErrorMessage(string.Join("\n", result.LogicErrors.Select(error => error.Code)));
            }

            this.saveButton.Enabled = true;
        }
    }
}
