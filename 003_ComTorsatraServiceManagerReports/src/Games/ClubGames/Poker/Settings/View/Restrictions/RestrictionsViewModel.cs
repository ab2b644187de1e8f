using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Restrictions
{
    /// <summary>
    /// The restrictions tab: who may take a seat (and whether the tables are hidden from the others),
    /// who may come back after a disconnection, who may chat, and the tables' password.
    /// </summary>
    internal class RestrictionsViewModel : BasePokerTableGroupViewModel
    {
        private readonly AccessRulesService accessRulesService;
        private bool hideTable;
        private BLBaseGUID selectedChatAccessibility;
        private string password;

        public RestrictionsViewModel(RestrictionsService restrictionsService, AccessRulesService accessRulesService,
            AccessRuleNavigationService accessRuleNavigationService)
        {
            this.accessRulesService = accessRulesService;
            TakeSeatViewModel = new AccessRuleSingleSelectionViewModel(accessRuleNavigationService) { AllowNullItem = true };
            ReconnectionViewModel = new AccessRuleSingleSelectionViewModel(accessRuleNavigationService) { AllowNullItem = true };
            ChatAccessibilityList = ComboUtils.GetGuidItemViewModels(restrictionsService.GetChatDictionary());
        }

        public AccessRuleSingleSelectionViewModel TakeSeatViewModel { get; }

        public AccessRuleSingleSelectionViewModel ReconnectionViewModel { get; }

        public bool HideTable
        {
            get => hideTable;
            set => SetPropertyValue(ref hideTable, value);
        }

        public ObservableCollection<GuidItemViewModel> ChatAccessibilityList { get; }

        public BLBaseGUID SelectedChatAccessibility
        {
            get => selectedChatAccessibility;
            set => SetPropertyValue(ref selectedChatAccessibility, value);
        }

        public string Password
        {
            get => password;
            set => SetPropertyValue(ref password, value);
        }

        /// <summary>
        /// Lists the access rules to choose from; a failed load leaves the lists empty.
        /// </summary>
        public async Task Load()
        {
            var rules = await accessRulesService.LoadAccessRules();
            if (rules.IsLoaded)
            {
                TakeSeatViewModel.SetData(rules.Objects);
                ReconnectionViewModel.SetData(rules.Objects);
            }
        }

        /// <summary>
        /// Everyone may take a seat and come back; the first chat accessibility applies.
        /// </summary>
        public override void SetDefault()
        {
            SelectedChatAccessibility = ChatAccessibilityList.FirstOrDefault()?.Key;
        }

        public override void SetSettings(PokerTableGroupSetting pokerTableGroupSetting)
        {
            TakeSeatViewModel.SelectedKey = pokerTableGroupSetting.AccessRuleId;
            ReconnectionViewModel.SelectedKey = pokerTableGroupSetting.ReconnectionAccessRuleId;
            HideTable = pokerTableGroupSetting.HideTable;
            SelectedChatAccessibility = pokerTableGroupSetting.ChatAccessibility;
            Password = pokerTableGroupSetting.Password;
        }

        public override void SetViewMode()
        {
            base.SetViewMode();
            TakeSeatViewModel.IsReadOnly = true;
            ReconnectionViewModel.IsReadOnly = true;
        }

        /// <summary>
        /// The tables are hidden only from players who don't pass a take-seat rule, so without a rule
        /// nothing is hidden.
        /// </summary>
        public override void Save(PokerTableGroupSetting pokerTableGroupSetting)
        {
            pokerTableGroupSetting.AccessRuleId = TakeSeatViewModel.SelectedKey;
            pokerTableGroupSetting.HideTable = TakeSeatViewModel.SelectedKey != null && HideTable;
            pokerTableGroupSetting.ReconnectionAccessRuleId = ReconnectionViewModel.SelectedKey;
            pokerTableGroupSetting.ChatAccessibility = SelectedChatAccessibility;
            pokerTableGroupSetting.Password = string.IsNullOrEmpty(Password) ? null : Password;
        }
    }
}
