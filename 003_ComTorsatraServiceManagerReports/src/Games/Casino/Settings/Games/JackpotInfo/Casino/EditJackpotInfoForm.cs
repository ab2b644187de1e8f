/*
 * Presents a casino jackpot's values through typed properties that a caller sets before showing
 * the form and reads afterwards. The form itself neither loads nor saves anything. Save and
 * toggling the simulator only raise the OnSave and OnSimulatedEnabled callbacks. Rows sit in a
 * three-column table of caption, control and unit, where the unit is the bean's currency code for
 * money fields. The caller fits the window with ResizeForm once the rows and values are in place.
 * Amount getters parse what is typed, and anything that is not a number reads as 0.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Casino
{
    /// <summary>
    /// The editor of a casino (slot) jackpot: its current and initial amount, the simulation by
    /// bots and the range in which a bot may hit it. Saving is the caller's (OnSave).
    /// </summary>
    internal class EditJackpotInfoForm : BaseForm
    {
        private readonly JackpotBean bean;
        private readonly LabelControl nameLabel = new LabelControl();
        private readonly LabelControl ownerLabel = new LabelControl();
        private readonly TextEdit currentAmountTextEdit = new TextEdit();
        private readonly TextEdit initialAmountTextEdit = new TextEdit();
        /// <summary>
        /// Checking or unchecking raises OnSimulatedEnabled and enables or disables the simulated
        /// amount edit.
        /// </summary>
        private readonly CheckBox simulatorCheckBox = new CheckBox { Text = "Simulator" };
        private readonly TextEdit currentSimulatedAmountTextEdit = new TextEdit();
        private readonly TextEdit singleIncreaseByBotsTextEdit = new TextEdit();
        private readonly LabelControl botPeriodLabel = new LabelControl();
        private readonly TextEdit minJackpotForBotTextEdit = new TextEdit();
        private readonly TextEdit maxJackpotForBotTextEdit = new TextEdit();
        private readonly SimpleButton saveButton = new SimpleButton { Text = "Save" };
        /// <summary>
        /// Without validation, Close works even while an edit holds text its mask rejects.
        /// </summary>
        private readonly SimpleButton closeButton = new SimpleButton { Text = "Close", CausesValidation = false };
        /// <summary>
        /// Column 0 holds the caption, column 1 the control and column 2 the optional unit.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoSize = true };

        public EditJackpotInfoForm(JackpotBean bean)
        {
            this.bean = bean;
            Text = "Edit jackpot";
            // A null unit leaves column 2 of that row empty.
            AddRow("Jackpot name", nameLabel, null);
            AddRow("Owner", ownerLabel, null);
            AddRow("Current amount", currentAmountTextEdit, bean.CurrencyCode);
            AddRow("Initial amount", initialAmountTextEdit, bean.CurrencyCode);
            // The empty caption keeps the checkbox in the control column.
            AddRow(string.Empty, simulatorCheckBox, null);
            AddRow("Simulated amount", currentSimulatedAmountTextEdit, bean.CurrencyCode);
            AddRow("Single increase by bots", singleIncreaseByBotsTextEdit, null);
            AddRow("Bot period", botPeriodLabel, null);
            AddRow("Min jackpot for bot", minJackpotForBotTextEdit, bean.CurrencyCode);
            AddRow("Max jackpot for bot", maxJackpotForBotTextEdit, bean.CurrencyCode);
            // With RightToLeft flow, Close, added first, sits rightmost and Save sits to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35, CausesValidation = false };
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(saveButton);
            Controls.Add(table);
            Controls.Add(buttons);
            // The callback runs before the simulated amount edit's Enabled is updated. Setting
            // Simulator from code also raises this, but only when the value actually changes, so
            // the edit stays enabled until the first real change.
            simulatorCheckBox.CheckedChanged += (sender, args) =>
            {
                OnSimulatedEnabled?.Invoke();
                currentSimulatedAmountTextEdit.Enabled = Simulator;
            };
            // With no handler assigned, pressing Save does nothing.
            saveButton.Click += (sender, args) => OnSave?.Invoke();
            closeButton.Click += (sender, args) => Close();
        }

        /// <summary>
        /// Runs when Save is pressed.
        /// </summary>
        public Action OnSave { get; set; }

        /// <summary>
        /// Runs when the simulator is switched on or off.
        /// </summary>
        public Action OnSimulatedEnabled { get; set; }

        public string JackpotName
        {
            get => nameLabel.Text;
            set => nameLabel.Text = value;
        }

        public string OnwerName
        {
            get => ownerLabel.Text;
            set => ownerLabel.Text = value;
        }

        /// <summary>
        /// The getter parses the edit through GetAmount; the setter stores the decimal itself in
        /// EditValue.
        /// </summary>
        public decimal CurrentAmount
        {
            get => GetAmount(currentAmountTextEdit);
            set => currentAmountTextEdit.EditValue = value;
        }

        public decimal InitialAmount
        {
            get => GetAmount(initialAmountTextEdit);
            set => initialAmountTextEdit.EditValue = value;
        }

        public bool Simulator
        {
            get => simulatorCheckBox.Checked;
            set => simulatorCheckBox.Checked = value;
        }

        public decimal CurrentSimulatedAmount
        {
            get => GetAmount(currentSimulatedAmountTextEdit);
            set => currentSimulatedAmountTextEdit.EditValue = value;
        }

        public decimal SingleIncreaseByBots
        {
            get => GetAmount(singleIncreaseByBotsTextEdit);
            set => singleIncreaseByBotsTextEdit.EditValue = value;
        }

        public decimal MinJackpotForBot
        {
            get => GetAmount(minJackpotForBotTextEdit);
            set => minJackpotForBotTextEdit.EditValue = value;
        }

        public decimal MaxJackpotForBot
        {
            get => GetAmount(maxJackpotForBotTextEdit);
            set => maxJackpotForBotTextEdit.EditValue = value;
        }

        public ValidityData CurrentAmountMask
        {
            set => DevExpressControlHelper.SetTextEditMask(currentAmountTextEdit, value);
        }

        public ValidityData InitialAmounttMask
        {
            set => DevExpressControlHelper.SetTextEditMask(initialAmountTextEdit, value);
        }

        public ValidityData CurrentSimulatedAmountMask
        {
            set => DevExpressControlHelper.SetTextEditMask(currentSimulatedAmountTextEdit, value);
        }

        public ValidityData MinJackpotForBotMask
        {
            set => DevExpressControlHelper.SetTextEditMask(minJackpotForBotTextEdit, value);
        }

        public ValidityData MaxJackpotForBotMask
        {
            set => DevExpressControlHelper.SetTextEditMask(maxJackpotForBotTextEdit, value);
        }

        /// <summary>
        /// For example, 30 is shown as "30 s".
        /// </summary>
        public void SetBotPeriodSeconds(int seconds)
        {
            botPeriodLabel.Text = seconds + " s";
        }

        /// <summary>
        /// Fits the form to its rows.
        /// </summary>
        public void ResizeForm()
        {
            // The width is at least 360, and the extra 40 in height covers the 35-pixel button
            // panel. A 300 × 280 table gives 360 × 320.
            ClientSize = new Size(Math.Max(360, table.PreferredSize.Width), table.PreferredSize.Height + 40);
        }

        private void AddRow(string caption, Control control, string unit)
        {
            // The post-increment gives the old count as this row's index (0 for the first row) and
            // adds a row to the table.
            var row = table.RowCount++;
            table.Controls.Add(new Label { Text = caption, AutoSize = true }, 0, row);
            table.Controls.Add(control, 1, row);
            if (unit != null)
            {
                table.Controls.Add(new Label { Text = unit, AutoSize = true }, 2, row);
            }
        }

        /// <summary>
        /// The amount typed; 0 for a text that is not a number.
        /// </summary>
        private static decimal GetAmount(TextEdit textEdit)
        {
            // After a setter, EditValue holds a decimal and is returned directly. Otherwise the
            // text is parsed in the current culture, so "1,234.50" reads as 1234.50 under en-US
            // and "abc" reads as 0.
            if (textEdit.EditValue is decimal value)
            {
                return value;
            }

            return decimal.TryParse(textEdit.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var parsed) ? parsed : 0m;
        }
    }
}
