namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit.GameRestrictions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Helpers;

    /// <summary>
    /// The dialog of a player's game limits: a row per limit, the limits on poker sessions in a
    /// grid of their own; their values can be changed and rows removed, unless the dialog is
    /// read-only.
    /// </summary>
    internal class GameRestrictionsForm : Form
    {
        private readonly GameRestrictionsActionLogic logic;
        private readonly DataGridView grid;
        private readonly DataGridView pokerSessionsGrid;
        private readonly Button saveButton;

        public GameRestrictionsForm(GameRestrictionsActionLogic logic, IReadOnlyList<BaseGameRestriction> restrictions)
        {
            this.logic = logic;
            Text = "Limits of " + logic.PlayerName;
            ClientSize = new System.Drawing.Size(560, 320);
            grid = CreateGrid(new BindingList<GameRestriction>(restrictions.OfType<GameRestriction>().ToList()), 150);
            pokerSessionsGrid = CreateGrid(new BindingList<LimitsOnPokerSessionsGameRestriction>(restrictions.OfType<LimitsOnPokerSessionsGameRestriction>().ToList()), 120);
            saveButton = new Button { Left = 392, Top = 284, Width = 75, Text = "Save", Enabled = !logic.IsReadOnly };
            var closeButton = new Button { Left = 473, Top = 284, Width = 75, Text = "Close", DialogResult = DialogResult.Cancel };
            saveButton.Click += OnSaveClick;
            closeButton.Click += (sender, e) => Close();
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { pokerSessionsGrid, grid, saveButton, closeButton });
        }

        /// <summary>
        /// A grid of the rows; only a binding list lets the grid remove them. A value the grid
        /// cannot take is refused with its message, and the cell keeps its value.
        /// </summary>
        private DataGridView CreateGrid(object rows, int height)
        {
            var created = new DataGridView
            {
                Dock = DockStyle.Top,
                Height = height,
                ReadOnly = logic.IsReadOnly,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = !logic.IsReadOnly,
                AutoGenerateColumns = true,
                DataSource = rows
            };
            created.ColumnAdded += (sender, e) =>
            {
                if (e.Column.ValueType == typeof(Money?))
                {
                    e.Column.CellTemplate = new MoneyCell();
                }
            };
            created.DataError += (sender, e) =>
            {
                MessageHelper.ShowErrorMessage(e.Exception.Message);
                created.CancelEdit();
            };
            return created;
        }

        private async void OnSaveClick(object sender, EventArgs e)
        {
            var kept = ((IEnumerable<BaseGameRestriction>)grid.DataSource).Concat((IEnumerable<BaseGameRestriction>)pokerSessionsGrid.DataSource);
            saveButton.Enabled = false;
            if (await logic.Save(kept))
            {
                Close();
                return;
            }

            saveButton.Enabled = true;
        }

        /// <summary>
        /// The cell of an amount: a number typed in it, alone or followed by the wallet as the cell
        /// shows it, is money in the wallet of the amount it holds.
        /// </summary>
        private class MoneyCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                var money = (Money?)Value;
                var wallet = " " + money?.ToString("c", cellStyle.FormatProvider);
                var text = formattedValue as string;
                return decimal.TryParse(text != null && text.EndsWith(wallet) ? text.Substring(0, text.Length - wallet.Length) : text, NumberStyles.Number, cellStyle.FormatProvider, out var amount)
                    ? new Money(amount, money?.WalletId)
                    : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
        }
    }
}
