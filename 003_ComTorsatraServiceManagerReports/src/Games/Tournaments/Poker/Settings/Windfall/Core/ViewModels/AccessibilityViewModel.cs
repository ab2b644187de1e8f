/*
 * Holds the accessibility part of the poker windfall settings form: chat accessibility, the
 * registration and reconnection access rules, and the hide-tournament flag. Init must run first,
 * because it stores the bean that SetDefault reads and sets AccessRulesVisible, which gates
 * SetSettings, SetAccessRules and Save. Rule changes arrive through the messenger as
 * AccessRuleChangedMessage, and the handler recomputes whether hiding can be switched on.
 * SetSettings loads a stored setting into the properties, and Save writes them back.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class AccessibilityViewModel : BaseValidateViewModel
    {
        private bool accessRulesVisible;
        /// <summary>
        /// Stored by Init and read by SetDefault to pick the first chat accessibility entry.
        /// </summary>
        private PokerWindfallSettingsBean bean;
        private bool hideTournament;
        private bool hideTournamentEnabled;
        private BLBaseGUID selectedChatAccessibility;
        private System.Collections.ObjectModel.ObservableCollection<GuidItemViewModel> chatAccessibilities;

        public AccessibilityViewModel(IMessenger messenger, AccessRuleNavigationService accessRuleNavigationService)
        {
            // The registration selector gets the messenger, while the reconnection selector gets
            // null; both allow an empty choice, so a null key means no rule.
            RegistrationRuleViewModel = new AccessRuleSingleSelectionViewModel(accessRuleNavigationService, messenger)
            {
                AllowNullItem = true
            };
            ReconnectionRuleViewModel = new AccessRuleSingleSelectionViewModel(accessRuleNavigationService, null)
            {
                AllowNullItem = true
            };

            // Every AccessRuleChangedMessage on this messenger reaches AccessRuleChanged, which
            // re-reads only the registration selector.
            messenger.Register<AccessRuleChangedMessage>(this, AccessRuleChanged);
        }

        public bool HideTournament
        {
            get => hideTournament;
            set => SetPropertyValue(ref hideTournament, value);
        }

        public BLBaseGUID SelectedChatAccessibility
        {
            get => selectedChatAccessibility;
            set => SetPropertyValue(ref selectedChatAccessibility, value);
        }

        public System.Collections.ObjectModel.ObservableCollection<GuidItemViewModel> ChatAccessibilities
        {
            get => chatAccessibilities;
            set => SetPropertyValue(ref chatAccessibilities, value);
        }

        public bool HideTournamentEnabled
        {
            get => hideTournamentEnabled;
            set => SetPropertyValue(ref hideTournamentEnabled, value);
        }

        public AccessRuleSingleSelectionViewModel RegistrationRuleViewModel { get; }

        public AccessRuleSingleSelectionViewModel ReconnectionRuleViewModel { get; }

        public bool AccessRulesVisible
        {
            get => accessRulesVisible;
            set => SetPropertyValue(ref accessRulesVisible, value);
        }

        /// <summary>
        /// Hiding is allowed only while a registration rule is selected. Going from disabled to
        /// enabled turns HideTournament on. Staying enabled leaves it as it is. Any case that ends
        /// disabled forces it off: for disabled to disabled it is set true, then false.
        /// </summary>
        private void AccessRuleChanged(AccessRuleChangedMessage message)
        {
            bool wasEnabled = HideTournamentEnabled;
            HideTournamentEnabled = RegistrationRuleViewModel.SelectedKey != null;

            if (!wasEnabled)
            {
                HideTournament = true;
            }

            if (!HideTournamentEnabled)
            {
                HideTournament = false;
            }
        }

        public void Init(PokerWindfallSettingsBean bean)
        {
            this.bean = bean;
            AccessRulesVisible = bean.AccessRulesFeatureEnabled;
            ChatAccessibilities = ComboUtils.GetGuidItemViewModels(bean.ChatAccessibility);
        }

        /// <summary>
        /// Reads the stored bean, so it needs a prior Init call.
        /// </summary>
        public void SetDefault()
        {
            SelectedChatAccessibility = System.Linq.Enumerable.FirstOrDefault(bean.ChatAccessibility).Key;
            RegistrationRuleViewModel.SelectedKey = null;
            ReconnectionRuleViewModel.SelectedKey = null;
            HideTournament = false;
        }

        /// <summary>
        /// The rule selectors and the hide flag are only loaded while access rules are visible;
        /// chat accessibility is always loaded.
        /// </summary>
        public void SetSettings(PokerWindfallSetting windfallSetting)
        {
            SelectedChatAccessibility = windfallSetting.ChatAccessibility;
            if (AccessRulesVisible)
            {
                RegistrationRuleViewModel.SelectedKey = windfallSetting.AccessRule;
                // The stored checkbox value is kept only while hiding is currently enabled;
                // otherwise it becomes false.
                HideTournament = HideTournamentEnabled && windfallSetting.HideTournamentChecked;
                ReconnectionRuleViewModel.SelectedKey = windfallSetting.ReconnectionAccessRule;
            }
        }

        /// <summary>
        /// Does nothing when access rules are hidden, so Init must have set AccessRulesVisible
        /// first.
        /// </summary>
        public void SetAccessRules(IReadOnlyList<BLAccessRuleItem> accessRules)
        {
            if (!AccessRulesVisible)
            {
                return;
            }

            RegistrationRuleViewModel.SetData(accessRules);
            // Both selectors share one items collection, so reconnection offers the same rules as
            // registration.
            ReconnectionRuleViewModel.Items = RegistrationRuleViewModel.Items;
        }

        public void Save(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.ChatAccessibility = SelectedChatAccessibility;

            // With access rules hidden, all three rule fields are cleared rather than left at
            // their earlier values.
            if (AccessRulesVisible)
            {
                windfallSetting.ReconnectionAccessRule = ReconnectionRuleViewModel.SelectedKey;
                windfallSetting.AccessRule = RegistrationRuleViewModel.SelectedKey;
                windfallSetting.HideTournamentChecked = HideTournamentEnabled && HideTournament;
            }
            else
            {
                windfallSetting.ReconnectionAccessRule = null;
                windfallSetting.AccessRule = null;
                windfallSetting.HideTournamentChecked = false;
            }
        }

        public void SetViewMode()
        {
            // The chained assignment makes this view model and both selectors read-only in one
            // statement.
            IsReadOnly = ReconnectionRuleViewModel.IsReadOnly = RegistrationRuleViewModel.IsReadOnly = true;
            HideTournamentEnabled = false;
        }
    }
}
