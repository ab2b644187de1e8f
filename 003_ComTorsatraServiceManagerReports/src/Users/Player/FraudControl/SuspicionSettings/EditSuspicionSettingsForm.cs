/*
 * A dialog that edits suspicion settings through a bean. It builds its controls disabled and
 * registers load and save callbacks on the bean. Once the settings load, it fills and enables
 * them. Saving copies the values into the bean, then closes on success or re-enables Save on
 * failure.
 */
using System;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings
{
    /// <summary>
    /// The form of the suspicion settings: the black list check and the largest payout to bet
    /// ratio, each editable when the server has its feature. Its values are filled once the
    /// settings are loaded, and it closes once they are saved.
    /// </summary>
    public class EditSuspicionSettingsForm : Form
    {
        private readonly SuspicionSettingsBean bean;
        private readonly CheckBox checkUserInBlackListEdit;
        private readonly NumericUpDown maxRatioEdit;
        private readonly Button saveButton;

        public EditSuspicionSettingsForm(SuspicionSettingsBean bean)
        {
            this.bean = bean;
            Text = "Suspicion settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(340, 130);
            // Disabled until the settings load, then enabled only if the bean reports black list
            // support.
            checkUserInBlackListEdit = new CheckBox { Left = 12, Top = 12, Width = 316, Text = "Check player in black list", Enabled = false };
            var maxRatioLabel = new Label { Left = 12, Top = 46, Width = 160, Text = "Max payout/bet ratio" };
            // The ratio keeps two decimals and cannot exceed 1000000; its minimum is the control's
            // default.
            maxRatioEdit = new NumericUpDown { Left = 180, Top = 42, Width = 148, DecimalPlaces = 2, Maximum = 1000000m, Enabled = false };
            // Save stays disabled until the settings load, so unloaded defaults are never saved.
            saveButton = new Button { Left = 172, Top = 92, Width = 75, Text = "Save", Enabled = false };
            var cancelButton = new Button { Left = 253, Top = 92, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            saveButton.Click += OnSaveClick;
            cancelButton.Click += (sender, e) => Close();
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { checkUserInBlackListEdit, maxRatioLabel, maxRatioEdit, saveButton, cancelButton });

            // The handlers are assigned, not added, so these replace any callbacks set on the bean
            // earlier.
            bean.OnSuspicionSettingsLoad = OnSettingsLoad;
            bean.OnSave = OnSave;
        }

        private void OnSettingsLoad(bool isLoaded)
        {
            var settings = bean.SuspicionSettingsEditable;
            checkUserInBlackListEdit.Checked = settings.CheckUserPresInBlackList;
            // Clamps the ratio into the control's range, because setting Value outside it throws;
            // 2000000 shows as 1000000.
            maxRatioEdit.Value = Math.Min(maxRatioEdit.Maximum, Math.Max(maxRatioEdit.Minimum, settings.MaxRatio));
            checkUserInBlackListEdit.Enabled = bean.IsBlackList;
            // The ratio is editable only when the bean allows the payout-to-bet suspicion feature.
            maxRatioEdit.Enabled = bean.SuspicionPlayerBetPayoutAllowed;
            saveButton.Enabled = true;
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            bean.SuspicionSettingsEditable.CheckUserPresInBlackList = checkUserInBlackListEdit.Checked;
            bean.SuspicionSettingsEditable.MaxRatio = maxRatioEdit.Value;
            // Disabled while the save runs, so a second click cannot start another save.
            saveButton.Enabled = false;
            bean.Save();
        }

        private void OnSave(bool isSaved)
        {
            // A successful save closes the dialog; a failed one re-enables Save so the user can
            // retry.
            if (isSaved)
            {
                Close();
            }
            else
            {
                saveButton.Enabled = true;
            }
        }
    }
}
