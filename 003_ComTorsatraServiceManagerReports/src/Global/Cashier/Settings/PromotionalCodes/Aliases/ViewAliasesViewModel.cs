/*
 * Lists the aliases of one promotional code and deletes the selected ones. Load replaces Aliases
 * with what the repository returns. Delete sends the ids of SelectedAliases, and the server
 * answers with the aliases that are left. Those replace the list, the selection is cleared, and
 * the remaining list is sent through the messenger. IsLoading is raised around both calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases
{
    /// <summary>
    /// The list of a code's aliases; where it may be edited, the selected ones can be deleted,
    /// and the aliases left are announced through the messenger.
    /// </summary>
    internal class ViewAliasesViewModel : BaseLoadingViewModel
    {
        private readonly BLPromoCode promoCode;

        private readonly PromoCodeRepository repository;

        private readonly IMessenger messenger;

        public ViewAliasesViewModel(BLPromoCode promoCode, PromoCodeRepository repository, bool canEdit, IMessenger messenger)
        {
            this.promoCode = promoCode;
            this.repository = repository;
            this.messenger = messenger;
            CanEdit = canEdit;
            LoadCommand = new AsyncCommand(Load);
            // Delete is enabled only when editing is allowed and at least one alias is selected.
            DeleteCommand = new AsyncCommand(Delete, () => CanEdit && SelectedAliases.Any());
        }

        public bool CanEdit { get; }

        public string Title => $"Aliases of {promoCode.Name}";

        private ObservableCollection<BLPromoCodeAlias> aliases = new ObservableCollection<BLPromoCodeAlias>();

        public ObservableCollection<BLPromoCodeAlias> Aliases
        {
            get => aliases;
            // A fresh collection is assigned instead of changing the old one, so views bound to
            // Aliases are told to rebind.
            private set => SetPropertyValue(ref aliases, value);
        }

        /// <summary>
        /// Filled by the view; Delete reads it and then clears it after a successful call.
        /// </summary>
        public ObservableCollection<BLPromoCodeAlias> SelectedAliases { get; } = new ObservableCollection<BLPromoCodeAlias>();

        public ICommand LoadCommand { get; }

        public ICommand DeleteCommand { get; }

        public async Task Load()
        {
            IsLoading = true;
            var result = await repository.GetAliases(promoCode.Guid);
            IsLoading = false;
            // If the call fails, the previous list stays on screen.
            if (result.IsLoaded)
            {
                Aliases = new ObservableCollection<BLPromoCodeAlias>(result.Value);
            }
        }

        public async Task Delete()
        {
            IsLoading = true;
            // Only the ids of the selected aliases are sent.
            var result = await repository.DeleteAliases(promoCode.Guid, SelectedAliases.Select(alias => alias.Guid).ToList());
            IsLoading = false;
            if (result.IsLoaded)
            {
                // The server's answer is the full set of aliases left for the code, not the
                // deleted ones, so the list is replaced with it.
                var remaining = result.Objects.Cast<BLPromoCodeAlias>().ToList();
                Aliases = new ObservableCollection<BLPromoCodeAlias>(remaining);
                // Cleared after the list is replaced, because the selected objects no longer
                // belong to the new collection.
                SelectedAliases.Clear();
                // Listeners get the remaining aliases themselves, not a count.
                messenger.Send(new AliasesDeletedMessage(remaining));
            }

            // Logic errors are shown whatever IsLoaded says.
            if (result.LogicErrors.Any())
            {
                GUIUtils.ShowLogicErrorMessages(result.LogicErrors);
            }
        }
    }
}
