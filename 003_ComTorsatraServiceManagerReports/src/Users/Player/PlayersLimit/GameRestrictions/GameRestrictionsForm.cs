namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit.GameRestrictions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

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
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { pokerSessionsGrid, grid, saveButton, closeButton });
        }

        /// <summary>
        /// A grid of the rows; only a binding list lets the grid remove them.
        /// </summary>
        private DataGridView CreateGrid(object rows, int height)
        {
            return new DataGridView
            {
                Dock = DockStyle.Top,
                Height = height,
                ReadOnly = logic.IsReadOnly,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = !logic.IsReadOnly,
                AutoGenerateColumns = true,
                DataSource = rows
            };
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
    }
}
