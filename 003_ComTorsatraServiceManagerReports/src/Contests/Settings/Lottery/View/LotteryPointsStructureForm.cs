using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.View
{
    /// <summary>
    /// Edits the lottery points table (the points each poker combination earns) and the minimum
    /// number of hole cards a combination must use. OK hands both back through Save and closes.
    /// </summary>
    internal class LotteryPointsStructureForm : Form
    {
        private readonly IReadOnlyDictionary<BLBaseGUID, string> combinations;
        private readonly IReadOnlyList<LotteryPointsTableRow> pointsTable;
        private readonly DataGridView grid;
        private readonly NumericUpDown minHoleCardsUsed;
        private readonly Button okButton;

        public LotteryPointsStructureForm(IReadOnlyDictionary<BLBaseGUID, string> combinations, IReadOnlyList<LotteryPointsTableRow> pointsTable, int minHoleCardsUsed)
        {
            this.combinations = combinations;
            this.pointsTable = pointsTable;

            Text = "Combinations and points";
            Width = 420;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Combination", HeaderText = "Combination", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Points", HeaderText = "Points", ValueType = typeof(int) });
            foreach (var row in pointsTable)
            {
                grid.Rows.Add(combinations.TryGetValue(row.CombinationId, out var name) ? name : row.CombinationId.Value, row.Points);
            }

            this.minHoleCardsUsed = new NumericUpDown { Minimum = 0, Maximum = 2, Value = minHoleCardsUsed, Width = 60 };
            okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.Click += (sender, e) => OnOk();
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.Click += (sender, e) => Close();

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            bottom.Controls.Add(new Label { Text = "Min hole cards used", AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            bottom.Controls.Add(this.minHoleCardsUsed);
            bottom.Controls.Add(okButton);
            bottom.Controls.Add(cancelButton);

            Controls.Add(grid);
            Controls.Add(bottom);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Receives the edited table and the minimum of hole cards used when OK is pressed.
        /// </summary>
        public Action<IReadOnlyList<LotteryPointsTableRow>, int> Save { get; set; }

        /// <summary>
        /// Shows the table without letting it be changed or saved.
        /// </summary>
        public void SetReadonly()
        {
            grid.ReadOnly = true;
            minHoleCardsUsed.Enabled = false;
            okButton.Enabled = false;
        }

        /// <summary>
        /// The table as edited: each row keeps its combination and link and takes the points typed
        /// in its line (an empty cell counts as none).
        /// </summary>
        private IReadOnlyList<LotteryPointsTableRow> GetPointsTable()
        {
            return pointsTable
                .Select((row, i) => new LotteryPointsTableRow(row.CombinationId, Convert.ToInt32(grid.Rows[i].Cells["Points"].Value ?? 0), row.NextRowIndex))
                .ToList();
        }

        private void OnOk()
        {
            Save?.Invoke(GetPointsTable(), (int)minHoleCardsUsed.Value);
            Close();
        }
    }
}
