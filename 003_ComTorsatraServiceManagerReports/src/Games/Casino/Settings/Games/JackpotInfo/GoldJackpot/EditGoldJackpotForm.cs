/*
 * Shows and edits a gold jackpot held by an EditGoldJackpotBean. Init fills the controls from
 * EditedSettings, and Save writes them back into that same settings object before invoking
 * bean.Save. The bean reports the outcome through UpdateGUIAfterSaving, which the constructor
 * points at UpdateAfterSaving. That handler closes the form on success or enables Save again. Init
 * must be called to show any values, and per-game deviance is edited directly in the grid bound to
 * the settings' game list.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot
{
    /// <summary>
    /// The editor of a gold jackpot's settings: enabled, percent, initial and target amounts, and
    /// the allowed deviance of each game. Pending settings, when there are any, are edited in
    /// place of those in force.
    /// </summary>
    internal class EditGoldJackpotForm : BaseForm
    {
        private readonly EditGoldJackpotBean bean;
        private readonly LabelControl nameLabel = new LabelControl();
        private readonly LabelControl currentAmountLabel = new LabelControl();
        private readonly LabelControl pendingLabel = new LabelControl { Text = "The jackpot has pending settings." };
        private readonly CheckBox enableCheckBox = new CheckBox { Text = "Enabled" };
        private readonly TextEdit percentTextEdit = new TextEdit();
        private readonly TextEdit initialAmountTextEdit = new TextEdit();
        private readonly TextEdit targetAmountTextEdit = new TextEdit();
        private readonly DataGridView gamesGrid = new DataGridView { Height = 150, AllowUserToAddRows = false, AutoGenerateColumns = false };
        private readonly SimpleButton saveButton = new SimpleButton { Text = "Save" };
        private readonly SimpleButton closeButton = new SimpleButton { Text = "Close", CausesValidation = false };
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };

        public EditGoldJackpotForm(EditGoldJackpotBean bean)
        {
            this.bean = bean;
            // The callback is hooked here, before any Save, so the bean can report every save's
            // outcome.
            bean.UpdateGUIAfterSaving = UpdateAfterSaving;
            // Columns are declared by hand because AutoGenerateColumns is false. The game name is
            // read-only, and only the deviance percent can be edited.
            gamesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(BLGoldJackpotGameTypeSettings.GameName), HeaderText = "Game", ReadOnly = true });
            gamesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(BLGoldJackpotGameTypeSettings.MaxDeviancePercent), HeaderText = "Max deviance, %" });
            AddRow("Jackpot name", nameLabel);
            AddRow("Current amount", currentAmountLabel);
            AddRow(string.Empty, pendingLabel);
            AddRow(string.Empty, enableCheckBox);
            AddRow("Percent", percentTextEdit);
            AddRow("Initial amount", initialAmountTextEdit);
            AddRow("Target amount", targetAmountTextEdit);
            AddRow("Games", gamesGrid);
            // The percent and amount edits get masks from LocalValidityMasks; the current amount
            // is a label and is not edited.
            DevExpressControlHelper.SetTextEditMask(percentTextEdit, LocalValidityMasks.Percent);
            DevExpressControlHelper.SetTextEditMask(initialAmountTextEdit, LocalValidityMasks.Currency);
            DevExpressControlHelper.SetTextEditMask(targetAmountTextEdit, LocalValidityMasks.Currency);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35, CausesValidation = false };
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(saveButton);
            Controls.Add(table);
            Controls.Add(buttons);
            saveButton.Click += (sender, args) => Save();
            closeButton.Click += (sender, args) => Close();
        }

        /// <summary>
        /// The settings being edited: the pending ones when there are any.
        /// </summary>
        public BLGoldJackpotSettings EditedSettings => bean.Jackpot.PendingSettings ?? bean.Jackpot.JackpotSettings;

        /// <summary>
        /// Shows the jackpot of the bean.
        /// </summary>
        public void Init()
        {
            var jackpot = bean.Jackpot;
            var settings = EditedSettings;
            Text = string.Format("Gold jackpot \"{0}\"", jackpot.Name);
            nameLabel.Text = jackpot.Name;
            // Formatted with N2, so 1234.5 with currency code EUR shows as "1,234.50 EUR" under
            // en-US.
            currentAmountLabel.Text = jackpot.CurrentJackpotAmount.Value.ToString("N2", CultureInfo.CurrentCulture) + " " + bean.CurrencyCode;
            pendingLabel.Visible = bean.HasPendingSettings;
            enableCheckBox.Checked = settings.Enable;
            percentTextEdit.EditValue = settings.Percent;
            initialAmountTextEdit.EditValue = settings.InitialAmount.Value;
            targetAmountTextEdit.EditValue = settings.TargetAmount.Value;
            gamesGrid.DataSource = settings.GameTypeSettings.ToList();
        }

        /// <summary>
        /// Takes the edited values into the settings and asks the bean to save them.
        /// </summary>
        public void Save()
        {
            var settings = EditedSettings;
            // The initial and target amounts take the wallet of the jackpot's current amount.
            var walletId = bean.Jackpot.CurrentJackpotAmount.WalletId;
            settings.Enable = enableCheckBox.Checked;
            // The percent is stored as a double; text that is not a number becomes 0.
            settings.Percent = (double)GetNumber(percentTextEdit);
            settings.InitialAmount = new Money(GetNumber(initialAmountTextEdit), walletId);
            settings.TargetAmount = new Money(GetNumber(targetAmountTextEdit), walletId);
            // Save stays disabled until UpdateAfterSaving reports the outcome.
            saveButton.Enabled = false;
            bean.Save?.Invoke();
        }

        private void UpdateAfterSaving(bool saved)
        {
            // The report may arrive after the form is closed or before it has a window handle, and
            // Invoke would throw in either case.
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }

            // Invoke runs the update on the form's UI thread and blocks the reporting thread until
            // it is done.
            Invoke(new MethodInvoker(() =>
            {
                if (saved)
                {
                    Close();
                }
                else
                {
                    saveButton.Enabled = true;
                }
            }));
        }

        private void AddRow(string caption, Control control)
        {
            var row = table.RowCount++;
            table.Controls.Add(new Label { Text = caption, AutoSize = true }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// EditValue is turned into a string in the current culture and parsed back. For example,
        /// 12.5m gives 12.5, while null or a non-convertible value gives 0. Unlike the casino
        /// jackpot form, Text is not read.
        /// </summary>
        private static decimal GetNumber(TextEdit textEdit)
        {
            return textEdit.EditValue is IConvertible value && decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Number, CultureInfo.CurrentCulture, out var number)
                ? number
                : 0m;
        }
    }
}
