/*
 * Builds the adjustment dialog in code. The title and the top label show logic.Affiliate and
 * logic.Adjustments as they are when the form is created. Save passes the amount and comment to
 * the logic's Save and closes the form only when Save returns true.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog of an affiliate revenue adjustment: the amount and a comment; the adjustments
    /// made so far are shown above them.
    /// </summary>
    class AffiliateRevenueAdjustmentForm : Form
    {
        private readonly AffiliateRevenueAdjustmentActionLogic logic;
        private readonly NumericUpDown amountEdit;
        private readonly TextBox commentEdit;
        private readonly Button saveButton;

        public AffiliateRevenueAdjustmentForm(AffiliateRevenueAdjustmentActionLogic logic)
        {
            this.logic = logic;
            this.Text = "Revenue adjustment: " + logic.Affiliate;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new System.Drawing.Size(360, 170);
            // The label text is built once, so it does not change while the dialog stays open.
            var adjustments = new Label { Left = 12, Top = 12, Width = 336, Text = "Adjustments: " + logic.Adjustments };
            var amountLabel = new Label { Left = 12, Top = 44, Width = 80, Text = "Amount" };
            // Unlike the bonus dialog, negative amounts are allowed, from -1,000,000,000 up to
            // 1,000,000,000, with two decimals.
            this.amountEdit = new NumericUpDown { Left = 100, Top = 40, Width = 248, DecimalPlaces = 2, Minimum = -1000000000m, Maximum = 1000000000m };
            var commentLabel = new Label { Left = 12, Top = 76, Width = 80, Text = "Comment" };
            this.commentEdit = new TextBox { Left = 100, Top = 72, Width = 248 };
            this.saveButton = new Button { Left = 192, Top = 130, Width = 75, Text = "Save" };
            var cancelButton = new Button { Left = 273, Top = 130, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.saveButton.Click += this.OnSaveClick;
            cancelButton.Click += (sender, e) => this.Close();
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] { adjustments, amountLabel, this.amountEdit, commentLabel, this.commentEdit, this.saveButton, cancelButton });
        }

        private async void OnSaveClick(object sender, EventArgs e)
        {
            // The button is disabled during the await so that a double click cannot save twice.
            // The form itself does not check the values before they reach Save.
            this.saveButton.Enabled = false;
            if (await this.logic.Save(this.amountEdit.Value, this.commentEdit.Text))
            {
                this.Close();
                return;
            }

            // Only a false result gets here, and it re-enables the button with the entered values
            // kept for another try.
            this.saveButton.Enabled = true;
        }
    }
}
