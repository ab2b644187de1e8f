using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules
{
    /// <summary>
    /// An access rule in a rule picker.
    /// </summary>
    public class AccessRuleItemViewModel : GuidItemViewModel
    {
        public AccessRuleItemViewModel(BLBaseGUID key, string value)
            : base(key, value)
        {
        }

        public AccessRuleItemViewModel(BLBaseGUID key, string value, bool isSelected)
            : base(key, value, isSelected, true)
        {
        }
    }

    /// <summary>
    /// A choice of one access rule; with AllowNullItem the list starts with an empty choice.
    /// </summary>
    public class AccessRuleSingleSelectionViewModel : GuidSingleSelectionViewModel<AccessRuleItemViewModel>
    {
        private readonly AccessRuleNavigationService navigationService;

        public AccessRuleSingleSelectionViewModel(AccessRuleNavigationService navigationService)
        {
            this.navigationService = navigationService;
            CreateEnabled = navigationService.CreateEnabled;
            ViewEnabled = navigationService.ViewEnabled;
            EditEnabled = navigationService.EditEnabled;
        }

        /// <summary>
        /// With a messenger, each change of the chosen rule is sent as an AccessRuleChangedMessage;
        /// a null messenger sends nothing.
        /// </summary>
        public AccessRuleSingleSelectionViewModel(AccessRuleNavigationService navigationService, IMessenger messenger)
            : this(navigationService)
        {
            if (messenger != null)
            {
                PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == nameof(SelectedItem))
                    {
                        messenger.Send(new AccessRuleChangedMessage(SelectedKey));
                    }
                };
            }
        }

        public bool AllowNullItem { get; set; }

        /// <summary>
        /// Whether a rule (not the empty choice) is chosen.
        /// </summary>
        public bool IsNotNullSelectedItem => SelectedKey != null;

        /// <summary>
        /// Lists the rules, after the empty choice where it is allowed; the choice is cleared. The
        /// items are keyed by the rules' plain ids, as the records that name a rule hold them.
        /// </summary>
        public void SetData(IEnumerable<BLAccessRuleItem> rules)
        {
            var items = rules.Select(rule => new AccessRuleItemViewModel(new BLBaseGUID(rule.Guid), rule.Name));
            Items = new ObservableCollection<AccessRuleItemViewModel>(AllowNullItem ? new[] { new AccessRuleItemViewModel(null, string.Empty) }.Concat(items) : items);
            SelectedItem = null;
        }

        protected override void OnAdd()
        {
            navigationService.Add((saved, rule) =>
            {
                if (saved)
                {
                    AddNewItem(new AccessRuleItemViewModel(new BLBaseGUID(rule.Guid), rule.Name), true);
                }
            });
        }

        protected override void OnEdit(AccessRuleItemViewModel parameter)
        {
            navigationService.Edit(parameter.Key, (saved, rule) =>
            {
                if (saved)
                {
                    UpdateItem(new BLBaseGUID(rule.Guid), rule.Name);
                }
            });
        }

        protected override void OnView(AccessRuleItemViewModel parameter)
        {
            navigationService.View(parameter.Key);
        }
    }
}
