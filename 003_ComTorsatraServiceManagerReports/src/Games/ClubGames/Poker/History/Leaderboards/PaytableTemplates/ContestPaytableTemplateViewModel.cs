using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.PaytableTemplates
{
    /// <summary>
    /// The choice of the paytable template a contest pays its final prizes by. A changed choice is
    /// announced by ContestPaytableSelectionChangedMessage; the choice is offered only while
    /// ContestPaytableSelectionEnabledMessage last said so.
    /// </summary>
    internal class ContestPaytableTemplateViewModel : BaseValidateViewModel
    {
        private readonly IMessenger messenger;
        private ObservableCollection<GuidItemViewModel> templates = new ObservableCollection<GuidItemViewModel>();
        private BLBaseGUID selectedKey;
        private bool isEnabled = true;

        public ContestPaytableTemplateViewModel(IMessenger messenger)
        {
            this.messenger = messenger;
            messenger.Register<ContestPaytableSelectionEnabledMessage>(this, message => IsEnabled = message.IsEnabled);
        }

        public ObservableCollection<GuidItemViewModel> Templates
        {
            get => templates;
            private set => SetPropertyValue(ref templates, value);
        }

        /// <summary>
        /// The chosen template; null for none.
        /// </summary>
        public BLBaseGUID SelectedKey
        {
            get => selectedKey;
            set
            {
                if (SetPropertyValue(ref selectedKey, value))
                {
                    messenger.Send(new ContestPaytableSelectionChangedMessage(value));
                }
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            private set => SetPropertyValue(ref isEnabled, value);
        }

        /// <summary>
        /// Lists the templates by id with their names; a choice no longer listed is cleared.
        /// </summary>
        public void SetTemplates(IReadOnlyDictionary<BLBaseGUID, string> paytableTemplates)
        {
            Templates = ComboUtils.GetGuidItemViewModels(paytableTemplates);
            if (SelectedKey != null && !Templates.Any(template => Equals(template.Key, SelectedKey)))
            {
                SelectedKey = null;
            }
        }
    }

    /// <summary>
    /// Sent when the chosen paytable template changes.
    /// </summary>
    internal class ContestPaytableSelectionChangedMessage
    {
        public ContestPaytableSelectionChangedMessage(BLBaseGUID templateId)
        {
            TemplateId = templateId;
        }

        public BLBaseGUID TemplateId { get; }
    }

    /// <summary>
    /// Tells whether the final prizes, and so the paytable choice, apply to the contest type.
    /// </summary>
    internal class ContestPaytableSelectionEnabledMessage
    {
        public ContestPaytableSelectionEnabledMessage(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; }
    }
}
