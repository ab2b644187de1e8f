/*
 * Builds a grid dialog in code with one row per view model row: a read-only combination name and
 * three integer point columns. OK copies every cell back into the view model's rows, calls Save
 * and closes; Cancel just closes. Grid rows are matched to view model rows only by position. That
 * holds because rows are added in order and the user can neither add nor delete them.
 */
using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View
{
    /// <summary>
    /// Edits the rewards table of a high combination contest: per combination the points for a
    /// win, a loss and a fold (an empty cell gives none). OK saves through the view model and
    /// closes. In Teen Patti every combination can lose, so only there may the last row keep
    /// points for a loss.
    /// </summary>
    internal class CombinationsAndRewardsForm : Form
    {
        private readonly CombinationsAndRewardsTableViewModel viewModel;
        private readonly DataGridView grid;
        private readonly Button okButton;

        public CombinationsAndRewardsForm(CombinationsAndRewardsTableViewModel viewModel, BLClubGameTypes clubGameTypes)
        {
            this.viewModel = viewModel;

            Text = "Combinations and rewards";
            Width = 520;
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
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Win", HeaderText = "Points for win", ValueType = typeof(int) });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Loss", HeaderText = "Points for loss", ValueType = typeof(int) });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Fold", HeaderText = "Points for fold", ValueType = typeof(int) });
            // A null game type counts as not Teen Patti, so the last row's loss cell is locked.
            var isTeenPatti = viewModel.GameType != null && viewModel.GameType.Equals(clubGameTypes.TeenPatti);
            for (var i = 0; i < viewModel.Rows.Count; i++)
            {
                var row = viewModel.Rows[i];
                var index = grid.Rows.Add(viewModel.GetCombinationName(row), row.PointsForWin, row.PointsForLoss, row.PointsForFold);
                // Example: with five combinations outside Teen Patti, only row index 4 gets a
                // read-only loss cell; its value is still read back on OK.
                if (!isTeenPatti && i == viewModel.Rows.Count - 1)
                {
                    grid.Rows[index].Cells["Loss"].ReadOnly = true;
                }
            }

            // Setting DialogResult lets a modal caller learn which button closed the form; the
            // click handler saves first.
            okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.Click += (sender, e) => OnOk();
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.Click += (sender, e) => Close();
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            bottom.Controls.Add(cancelButton);
            bottom.Controls.Add(okButton);

            Controls.Add(grid);
            Controls.Add(bottom);
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Shows the table without letting it be changed or saved.
        /// </summary>
        public void SetReadonly()
        {
            // Locks every cell and the OK button, but Cancel still closes the form.
            grid.ReadOnly = true;
            okButton.Enabled = false;
        }

        private void OnOk()
        {
            for (var i = 0; i < viewModel.Rows.Count; i++)
            {
                var cells = grid.Rows[i].Cells;
                viewModel.Rows[i].PointsForWin = ToPoints(cells["Win"].Value);
                viewModel.Rows[i].PointsForLoss = ToPoints(cells["Loss"].Value);
                viewModel.Rows[i].PointsForFold = ToPoints(cells["Fold"].Value);
            }

            viewModel.Save();
            Close();
        }

        private static int? ToPoints(object value)
        {
            // An empty cell, null or DBNull, becomes null points; any other value goes through
            // Convert.ToInt32, matching the columns' int value type.
            return value == null || value is DBNull ? (int?)null : Convert.ToInt32(value);
        }
    }
}
