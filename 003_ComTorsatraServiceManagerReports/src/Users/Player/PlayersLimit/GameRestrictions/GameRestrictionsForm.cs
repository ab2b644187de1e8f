namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit.GameRestrictions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog of a player's game limits: a row per limit, whose time limit can be changed and
    /// which can be removed, unless the dialog is read-only.
    /// </summary>
    internal class GameRestrictionsForm : Form
    {
        private readonly GameRestrictionsActionLogic logic;
        private readonly List<BaseGameRestriction> restrictions;
        private readonly DataGridView grid;
        private readonly Button saveButton;

        public GameRestrictionsForm(GameRestrictionsActionLogic logic, IReadOnlyList<BaseGameRestriction> restrictions)
        {
            this.logic = logic;
            this.restrictions = restrictions.ToList();
            Text = "Limits of " + logic.PlayerName;
            ClientSize = new System.Drawing.Size(560, 320);
            grid = new DataGridView
            {
                Dock = DockStyle.Top,
                Height = 270,
                ReadOnly = logic.IsReadOnly,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = !logic.IsReadOnly,
                AutoGenerateColumns = true,
                DataSource = this.restrictions.OfType<GameRestriction>().ToList()
            };
            saveButton = new Button { Left = 392, Top = 284, Width = 75, Text = "Save", Enabled = !logic.IsReadOnly };
            var closeButton = new Button { Left = 473, Top = 284, Width = 75, Text = "Close", DialogResult = DialogResult.Cancel };
            saveButton.Click += OnSaveClick;
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { grid, saveButton, closeButton });
        }

        private async void OnSaveClick(object sender, EventArgs e)
        {
            var kept = ((IEnumerable<GameRestriction>)grid.DataSource).Cast<BaseGameRestriction>()
                .Concat(restrictions.OfType<LimitsOnPokerSessionsGameRestriction>());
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
