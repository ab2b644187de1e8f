/*
 * A Windows Forms view for editing a satellite series, built entirely in code. The constructor
 * lays out the controls and wires each control event to the presenter, and the presenter calls
 * back through the public setters to fill them, show them and enable them. The form keeps some
 * state of its own: the node list, the last accepted wallet and the payout view model. The ticket
 * lookups read the settings of the nodes that are not deleted. A shared updating flag, raised by
 * Run around every programmatic change, keeps the selection handlers quiet, so the presenter hears
 * only of changes the user makes. SetPresenter and SetPayoutTableViewModel must be called before
 * OnLoad, which fills the payout tables and then hands over to the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// The satellite series form: the series' name, wallet and enable switch, the list of its
    /// tournaments, and for the chosen one its payout table, its ticket-up and ticket-down links and
    /// what it is. Everything it shows and does goes through the presenter.
    /// </summary>
    internal class TournamentSatelliteSeriesForm : Form
    {
        /// <summary>
        /// This is the first entry of both ticket combos. Because it is a plain string rather than
        /// a description, choosing it makes UpTournamentSetting or DownTournamentSetting read null.
        /// </summary>
        private const string NONE = "(none)";

        private readonly TextBox seriesNameTextBox = new TextBox { Width = 300 };
        private readonly ComboBox walletComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly CheckBox enableSeriesCheckBox = new CheckBox { Text = "Enable series", AutoSize = true, Checked = true };
        private readonly ListBox nodesListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, FormattingEnabled = true };
        private readonly Button createSitNGoButton = new Button { Text = "Add Sit'n'Go", AutoSize = true };
        private readonly Button createTournamentButton = new Button { Text = "Add tournament", AutoSize = true };
        private readonly Button createLiveTournamentButton = new Button { Text = "Add live tournament", AutoSize = true };
        private readonly Button editButton = new Button { Text = "Edit", AutoSize = true };
        private readonly Button deleteButton = new Button { Text = "Delete", AutoSize = true };
        private readonly GroupBox tournamentSettingInfoGroup = new GroupBox { Dock = DockStyle.Fill };
        private readonly Label nameLabel = new Label { AutoSize = true };
        private readonly Label additionalInfoLabel = new Label { AutoSize = true };
        private readonly Label totalCostLabel = new Label { AutoSize = true };
        private readonly Label buyInDetailsLabel = new Label { AutoSize = true };
        private readonly Label scheduleLabel = new Label { AutoSize = true };
        private readonly Label userInfoLabel = new Label { AutoSize = true };
        private readonly Label payoutTableLabel = new Label { Text = "Payout table:", AutoSize = true };
        /// <summary>
        /// Each payout item is shown by its Value property; the items come from the payout view
        /// model in OnLoad.
        /// </summary>
        private readonly ComboBox payoutTableComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300, DisplayMember = nameof(PayoutTableItemViewModel.Value) };
        private readonly Panel ticketUpPanel = new FlowLayoutPanel { AutoSize = true };
        private readonly ComboBox ticketUpComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly Panel oneSelfPanel = new FlowLayoutPanel { AutoSize = true };
        private readonly Label oneSelfLabel = new Label { AutoSize = true };
        private readonly Panel ticketDownPanel = new FlowLayoutPanel { AutoSize = true };
        private readonly ComboBox ticketDownComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly Button saveButton = new Button { Text = "Save", AutoSize = true };
        private readonly Button cancelButton = new Button { Text = "Cancel", AutoSize = true };
        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// This is set by SetPresenter after construction. The name and list-format handlers use ?.
        /// because they can fire before it is set, while the button handlers assume it is there.
        /// </summary>
        private TournamentSatelliteSeriesPresenter presenter;
        /// <summary>
        /// It holds the payout tables and the chosen one, and the form copies the selection both
        /// ways between it and the combo.
        /// </summary>
        private PayoutTablesViewModel payoutTablesViewModel;
        /// <summary>
        /// It holds every node shown in the list, deleted ones included. SetNodes replaces the list
        /// reference, so the caller's list is the one read later.
        /// </summary>
        private List<TournamentSeriesLinkNodeItem> nodes = new List<TournamentSeriesLinkNodeItem>();
        /// <summary>
        /// This is the wallet last accepted, kept apart from the combo so that a refused choice can
        /// be rolled back to it.
        /// </summary>
        private PocketWallet pocketWallet;
        /// <summary>
        /// It is true while Run is changing controls; the wallet, node and payout handlers return
        /// at once while it is set.
        /// </summary>
        private bool updating;
        private bool editTournamentSettingEditable = true;

        public TournamentSatelliteSeriesForm()
        {
            Width = 900;
            Height = 650;
            StartPosition = FormStartPosition.CenterScreen;

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[]
            {
                new Label { Text = "Name:", AutoSize = true }, seriesNameTextBox,
                new Label { Text = "Wallet:", AutoSize = true }, walletComboBox, enableSeriesCheckBox
            });

            var nodeButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            nodeButtons.Controls.AddRange(new Control[] { createSitNGoButton, createTournamentButton, createLiveTournamentButton, editButton, deleteButton });
            var nodesPanel = new Panel { Dock = DockStyle.Left, Width = 380 };
            // The list is added before the buttons, so the bottom-docked buttons take their room
            // first and the list fills the rest.
            nodesPanel.Controls.Add(nodesListBox);
            nodesPanel.Controls.Add(nodeButtons);

            ticketUpPanel.Controls.AddRange(new Control[] { new Label { Text = "Ticket up to:", AutoSize = true }, ticketUpComboBox });
            oneSelfPanel.Controls.Add(oneSelfLabel);
            ticketDownPanel.Controls.AddRange(new Control[] { new Label { Text = "Ticket down to:", AutoSize = true }, ticketDownComboBox });
            var info = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            var payoutTablePanel = new FlowLayoutPanel { AutoSize = true };
            payoutTablePanel.Controls.AddRange(new Control[] { payoutTableLabel, payoutTableComboBox });
            info.Controls.AddRange(new Control[]
            {
                nameLabel, additionalInfoLabel, totalCostLabel, buyInDetailsLabel, scheduleLabel, payoutTablePanel,
                ticketUpPanel, oneSelfPanel, ticketDownPanel, userInfoLabel
            });
            tournamentSettingInfoGroup.Controls.Add(info);

            // The panel flows right to left, so Cancel, added first, sits at the far right with
            // Save beside it.
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            bottom.Controls.AddRange(new Control[] { cancelButton, saveButton });

            // The Fill group is added first because WinForms docks the last-added controls first,
            // so the group gets only what is left after the top, bottom and left panels.
            Controls.Add(tournamentSettingInfoGroup);
            Controls.Add(nodesPanel);
            Controls.Add(top);
            Controls.Add(bottom);

            seriesNameTextBox.TextChanged += (sender, args) => presenter?.EnableSave();
            walletComboBox.SelectedIndexChanged += OnWalletSelected;
            // Each node's text is asked of the presenter whenever the list draws it, so
            // UpdateTournamentNodeItem can refresh a line just by setting the item again.
            nodesListBox.Format += (sender, args) => args.Value = StripMarkup(presenter?.GetNodeDisplayValue((TournamentSeriesLinkNodeItem)args.ListItem));
            nodesListBox.SelectedIndexChanged += OnNodeSelected;
            payoutTableComboBox.SelectedIndexChanged += OnPayoutTableSelected;
            // These two handlers do not check updating, so selections made by Fill or Select reach
            // the presenter too. The call runs inside Run, so changes the presenter makes to the
            // wallet, node or payout controls in response stay silent.
            ticketUpComboBox.SelectedIndexChanged += (sender, args) => Run(() => presenter.SetTicketUpTournamentSetting());
            ticketDownComboBox.SelectedIndexChanged += (sender, args) => Run(() => presenter.SetTicketDownTournamentSetting());
            createSitNGoButton.Click += (sender, args) => presenter.CreateSitNGo();
            createTournamentButton.Click += (sender, args) => presenter.CreateTournament();
            createLiveTournamentButton.Click += (sender, args) => presenter.CreateLiveTournament();
            editButton.Click += (sender, args) => presenter.EditTournament();
            deleteButton.Click += (sender, args) => presenter.DeleteSelectedTournamentLink();
            saveButton.Click += (sender, args) => presenter.Save();
            cancelButton.Click += (sender, args) => presenter.Close();
        }

        public string SeriesName
        {
            get => seriesNameTextBox.Text;
            set => seriesNameTextBox.Text = value;
        }

        public bool EnableSeries => enableSeriesCheckBox.Checked;

        public PocketWallet PocketWallet
        {
            get => pocketWallet;
            set
            {
                pocketWallet = value;
                // This runs inside Run, so selecting the wallet here doesn't reach
                // OnWalletSelected or the presenter.
                Run(() => walletComboBox.SelectedItem = value);
            }
        }

        public TournamentSeriesLinkNodeItem SelectedNodeItem
        {
            get => nodesListBox.SelectedItem as TournamentSeriesLinkNodeItem;
            set => nodesListBox.SelectedItem = value;
        }

        public BLBaseTournamentSetting UpTournamentSetting
        {
            // It reads null when the (none) entry or nothing is chosen, since only
            // SatelliteTournamentDescription items carry a setting.
            get => (ticketUpComboBox.SelectedItem as SatelliteTournamentDescription)?.TournamentSetting;
            // It selects the entry whose setting matches, or the first entry when none does.
            set => Run(() => Select(ticketUpComboBox, value));
        }

        public BLBaseTournamentSetting DownTournamentSetting
        {
            get => (ticketDownComboBox.SelectedItem as SatelliteTournamentDescription)?.TournamentSetting;
            set => Run(() => Select(ticketDownComboBox, value));
        }

        public void SetPresenter(TournamentSatelliteSeriesPresenter presenter)
        {
            this.presenter = presenter;
        }

        public void SetPayoutTableViewModel(PayoutTablesViewModel viewModel)
        {
            payoutTablesViewModel = viewModel;
            // From here on, changes to the view model's chosen item or read-only state reach the
            // combo through OnPayoutTablesViewModelChanged.
            viewModel.PropertyChanged += OnPayoutTablesViewModelChanged;
        }

        /// <summary>
        /// The bean has loaded: the payout tables are offered, then the presenter fills the form.
        /// </summary>
        public void OnLoad()
        {
            // The tables go in before presenter.OnLoad so the presenter can select one, and
            // filling inside Run keeps OnPayoutTableSelected from reporting the change.
            Run(() =>
            {
                payoutTableComboBox.Items.Clear();
                payoutTableComboBox.Items.AddRange(payoutTablesViewModel.Items.Cast<object>().ToArray());
            });
            presenter.OnLoad();
        }

        public void OnSave(bool isLoaded)
        {
            presenter.OnSave(isLoaded);
        }

        public void EnableSave(bool enabled)
        {
            saveButton.Enabled = enabled;
        }

        public void Enable(bool enabled)
        {
            // Only the form's direct children are switched; the controls inside those panels and
            // the group follow their container.
            foreach (Control control in Controls)
            {
                control.Enabled = enabled;
            }
        }

        public void ShowLiveTournamentSetting(bool visible)
        {
            createLiveTournamentButton.Visible = visible;
        }

        public void EnableLiveTournamentSetting(bool enabled)
        {
            createLiveTournamentButton.Enabled = enabled;
        }

        public void AddWallets(IReadOnlyDictionary<string, IReadOnlyList<PocketWallet>> categories)
        {
            // Wallets of all categories go into one flat list in the dictionary's order, with the
            // category keys dropped. The list is not cleared first, so each call appends.
            Run(() => walletComboBox.Items.AddRange(categories.Values.SelectMany(items => items).Cast<object>().ToArray()));
        }

        public void SetWalletReadonly(bool readOnly)
        {
            walletComboBox.Enabled = !readOnly;
        }

        public void SetVisibleEnableSeries(bool visible)
        {
            enableSeriesCheckBox.Visible = visible;
        }

        public void HideTournamentSettingInfo()
        {
            tournamentSettingInfoGroup.Visible = false;
        }

        public void ShowTournamentSettingInfo(bool visible)
        {
            tournamentSettingInfoGroup.Visible = visible;
        }

        public void SetNodes(List<TournamentSeriesLinkNodeItem> nodeItems)
        {
            // GetSettings and UpdateNodes read nodes later.
            nodes = nodeItems;
            UpdateNodes();
        }

        /// <summary>
        /// Shows the nodes again, keeping the chosen one chosen.
        /// </summary>
        public void UpdateNodes()
        {
            // The selection is read before Clear, which loses it. It is restored only if the same
            // object is still in the new list, and all of this runs inside Run so OnNodeSelected
            // and the presenter don't see the reselect.
            var selected = SelectedNodeItem;
            Run(() =>
            {
                nodesListBox.Items.Clear();
                nodesListBox.Items.AddRange(nodes.Cast<object>().ToArray());
                if (selected != null && nodes.Contains(selected))
                {
                    nodesListBox.SelectedItem = selected;
                }
            });
        }

        public void RefreshFocusedNode()
        {
            UpdateTournamentNodeItem(SelectedNodeItem);
        }

        public void UpdateTournamentNodeItem(TournamentSeriesLinkNodeItem nodeItem)
        {
            // A node that is not in the list gives -1 and is ignored.
            var index = nodesListBox.Items.IndexOf(nodeItem);
            if (index >= 0)
            {
                // Writing the same object back makes the list box draw that line again, which asks
                // the presenter for fresh text through the Format handler.
                Run(() => nodesListBox.Items[index] = nodeItem);
            }
        }

        public void EnablePayoutTableSelection(bool enabled)
        {
            // Both must allow it; for example, enabled true with a read-only view model leaves the
            // combo off.
            payoutTableComboBox.Enabled = enabled && !payoutTablesViewModel.IsReadOnly;
        }

        public void SetPayoutTableVisible(bool visible)
        {
            payoutTableLabel.Visible = visible;
            payoutTableComboBox.Visible = visible;
        }

        public void ShowTicketPanels(bool ticketUp, bool oneSelf, bool ticketDown)
        {
            ticketUpPanel.Visible = ticketUp;
            oneSelfPanel.Visible = oneSelf;
            ticketDownPanel.Visible = ticketDown;
        }

        /// <summary>
        /// The settings of the series the chosen one may give tickets up to.
        /// </summary>
        public IReadOnlyList<BLBaseTournamentSetting> GetTicketUpTournamentSettings()
        {
            // A node must be chosen. The candidates are the settings of the non-deleted nodes, and
            // the chosen node's own setting is passed alongside them.
            return BLPokerTournamentSeries.GetTicketUpTournamentSettings(GetSettings(), SelectedNodeItem.CurrentTournamentSetting);
        }

        public IReadOnlyList<BLBaseTournamentSetting> GetTicketDownTournamentSettings()
        {
            return BLPokerTournamentSeries.GetTicketDownTournamentSettings(GetSettings(), SelectedNodeItem.CurrentTournamentSetting);
        }

        private IEnumerable<BLBaseTournamentSetting> GetSettings()
        {
            // Deleted nodes stay in the list but are left out here, so only the settings of live
            // links reach the ticket lookups.
            return nodes.Where(node => !node.IsDeleted).Select(node => node.CurrentTournamentSetting);
        }

        public void AddTicketUpItems(List<SatelliteTournamentDescription> items)
        {
            Run(() => Fill(ticketUpComboBox, items));
        }

        public void AddTicketDownItems(List<SatelliteTournamentDescription> items)
        {
            Run(() => Fill(ticketDownComboBox, items));
        }

        public void SetOneSelfTournament(Money totalCost, IFormatProvider formatProvider)
        {
            oneSelfLabel.Text = "Tickets to the tournament itself: " + totalCost.ToString(formatProvider);
        }

        public void SetEditTournamentSettingText(string text)
        {
            editButton.Text = text;
        }

        public void SetDeleteTournamentEnabled(bool enabled)
        {
            deleteButton.Enabled = enabled;
        }

        /// <summary>
        /// Whether the chosen setting opens for viewing only (true) or for editing.
        /// </summary>
        public void SetEditTournamentSettingReadonly(bool readOnly)
        {
            editTournamentSettingEditable = !readOnly;
            // Read-only mode also locks both ticket combos, so the links can't be changed.
            ticketUpComboBox.Enabled = !readOnly;
            ticketDownComboBox.Enabled = !readOnly;
        }

        public void SetTournamentSettingInfoGroupControl(string text)
        {
            tournamentSettingInfoGroup.Text = text;
        }

        public void SetTournamentSettingName(string name)
        {
            nameLabel.Text = name;
        }

        public void SetAdditionalInfo(string text)
        {
            additionalInfoLabel.Text = text;
        }

        public void SetTotalCost(string text)
        {
            totalCostLabel.Text = text;
        }

        public void SetBuyInDetails(string text)
        {
            buyInDetailsLabel.Text = text;
        }

        public void ShowSchedule(bool visible)
        {
            scheduleLabel.Visible = visible;
        }

        public void SetSchedule(string text)
        {
            // Only the schedule text has its markup removed; the other labels show their text as
            // given.
            scheduleLabel.Text = StripMarkup(text);
        }

        public void SetTournamentSettingUserInfo(string text)
        {
            userInfoLabel.Text = text;
        }

        private void OnWalletSelected(object sender, EventArgs args)
        {
            if (updating)
            {
                return;
            }

            // The cast holds because AddWallets adds only PocketWallet items.
            var chosen = (PocketWallet)walletComboBox.SelectedItem;
            // When the presenter refuses, the combo goes back to the stored wallet. The setter
            // does this inside Run, so this handler isn't entered again.
            if (presenter.CanChangeTournamentSettingsWallet(chosen))
            {
                pocketWallet = chosen;
                presenter.SelectedWalletChanged();
            }
            else
            {
                PocketWallet = pocketWallet;
            }
        }

        private void OnNodeSelected(object sender, EventArgs args)
        {
            if (updating)
            {
                return;
            }

            var selected = SelectedNodeItem;
            if (selected != null)
            {
                // The whole list box carries the chosen node's tooltip. With nothing chosen the
                // previous tooltip stays, but the presenter is still told.
                toolTip.SetToolTip(nodesListBox, presenter.GetTournamentLinkTooltip(selected));
            }

            presenter.OnSelectedTournamentChanged();
        }

        private void OnPayoutTableSelected(object sender, EventArgs args)
        {
            if (updating)
            {
                return;
            }

            var item = (PayoutTableItemViewModel)payoutTableComboBox.SelectedItem;
            // As the tournament window's list: a time-limited table only on a step with time limited.
            if (!payoutTablesViewModel.TimeLimitedEnabled && PayoutTablesViewModel.IsTimeLimitedPayoutTable(item))
            {
                // The view model's current table is put back inside Run, so this handler does not
                // run again and the view model keeps its old choice.
                Run(() => payoutTableComboBox.SelectedItem = payoutTablesViewModel.SelectedItem);
                return;
            }

            // The view model is updated before the presenter hears of it, so PayoutTableChanged
            // sees the new table.
            payoutTablesViewModel.SelectedItem = item;
            presenter.PayoutTableChanged();
        }

        private void OnPayoutTablesViewModelChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(PayoutTablesViewModel.SelectedItem))
            {
                // This runs inside Run, so mirroring the view model's choice doesn't come back
                // through OnPayoutTableSelected.
                Run(() => payoutTableComboBox.SelectedItem = payoutTablesViewModel.SelectedItem);
            }
            else if (args.PropertyName == nameof(PayoutTablesViewModel.IsReadOnly))
            {
                // Here the combo follows IsReadOnly alone, without the flag last passed to
                // EnablePayoutTableSelection.
                payoutTableComboBox.Enabled = !payoutTablesViewModel.IsReadOnly;
            }
        }

        private static void Fill(ComboBox comboBox, IEnumerable<SatelliteTournamentDescription> items)
        {
            comboBox.Items.Clear();
            // The none entry always sits at index 0 and is selected after each fill, so a refill
            // clears the previous choice until Select is called.
            comboBox.Items.Add(NONE);
            comboBox.Items.AddRange(items.Cast<object>().ToArray());
            comboBox.SelectedIndex = 0;
        }

        private static void Select(ComboBox comboBox, BLBaseTournamentSetting setting)
        {
            // Matching uses ==, so the setting itself must be among the items. With no match the
            // first entry is chosen, which is the none entry after Fill, and an empty combo is
            // left as it is.
            var item = comboBox.Items.OfType<SatelliteTournamentDescription>().FirstOrDefault(description => description.TournamentSetting == setting);
            if (item != null)
            {
                comboBox.SelectedItem = item;
            }
            else if (comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Changes the controls without the presenter hearing of it.
        /// </summary>
        private void Run(Action change)
        {
            // The old value is restored rather than false, so a Run nested in another keeps the
            // outer suppression, and the finally block restores it even if the change throws.
            var wasUpdating = updating;
            updating = true;
            try
            {
                change();
            }
            finally
            {
                updating = wasUpdating;
            }
        }

        /// <summary>
        /// The text of the presenter's marked-up captions, for the plain list and labels.
        /// </summary>
        private static string StripMarkup(string text)
        {
            // Line breaks become spaces before all other tags are removed. For example,
            // "A<br><b>B</b>" becomes "A <b>B</b>" and then "A B"; null stays null.
            return text == null ? null : Regex.Replace(text.Replace("<br>", " "), "<[^>]*>", string.Empty);
        }
    }
}
