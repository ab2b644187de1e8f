/*
 * Single-selection list of bounty jackpots whose add, edit and view actions go to
 * BountyJackpotService, with results returned through callbacks. The callbacks add or refresh a
 * list item only when the service reports isLoaded. Validation adds one rule on top of the base
 * checks: a freeroll tournament may not select a jackpot whose prizes are set by buy-in. The
 * freeroll flag is supplied from outside through SetFreeroll.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty
{
    #region Usings

    using System.Collections.Generic;

    using Com.Torsatra.ServiceManager.Reports.Common.GUI;
    using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
    using Com.Torsatra.ServiceManager.UIComponents.WPF;
    using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

    #endregion

    internal class BountyJackpotSingleSelectionViewModel : GuidSingleSelectionViewModel<BountyJackpotItemViewModel>
    {
        private readonly BountyJackpotService service;
        private bool isFreeroll;

        public BountyJackpotSingleSelectionViewModel(BountyJackpotService service)
        {
            this.service = service;
            CreateEnabled = service.CreateEnabled;
            EditEnabled = service.EditEnabled;
            // Viewing is enabled by the service's EditEnabled flag, the same flag used for
            // editing.
            ViewEnabled = service.EditEnabled;
        }

        public void SetFreeroll(bool isFreeroll)
        {
            this.isFreeroll = isFreeroll;
            // Revalidates at once, so the freeroll error appears or clears as soon as the buy-in
            // changes.
            Validate(nameof(SelectedItem));
        }

        protected override void OnAdd()
        {
            service.Create(OnCreate);
        }

        protected override void OnEdit(BountyJackpotItemViewModel parameter)
        {
            service.Edit(parameter.Key, OnSave);
        }

        private void OnCreate(bool isLoaded, BountyJackpotItem item)
        {
            if (isLoaded)
            {
                // Nothing is added when the service reports isLoaded as false.
                AddNewItem(new BountyJackpotItemViewModel(item), true);
            }
        }

        private void OnSave(bool isLoaded, BountyJackpotItem item)
        {
            if (isLoaded)
            {
                var vm = UpdateItem(item.Guid, item.Name);
                // UpdateItem is passed only the key and name, so the buy-in flag is copied over
                // separately.
                vm.IsPrizesByBuyIn = item.IsPrizesByBuyIn;
                // An edit can flip IsPrizesByBuyIn, which changes the result of the freeroll
                // check.
                Validate(nameof(SelectedItem));
            }
        }

        #region Overrides of GuidSingleSelectionViewModel<BountyJackpotItemViewModel>

        protected override void OnView(BountyJackpotItemViewModel parameter)
        {
            // View uses the same service Edit call and OnSave callback as editing.
            service.Edit(parameter.Key, OnSave);
        }

        #endregion

        #region Overrides of BaseValidateViewModel

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            foreach (ValidationError error in base.ValidateProperty(propertyName))
            {
                yield return error;
            }

            // Example: with isFreeroll true and a selected item whose IsPrizesByBuyIn is true, the
            // error is raised; with no selection, SelectedItem is null, the comparison is false,
            // and no error is raised.
            if (propertyName == nameof(SelectedItem) && isFreeroll && SelectedItem?.IsPrizesByBuyIn == true)
            {
                yield return new ValidationError("Bounty jackpot 'Prizes by % of JP' must be set up for freeroll");
            }
        }

        #endregion
    }
}
