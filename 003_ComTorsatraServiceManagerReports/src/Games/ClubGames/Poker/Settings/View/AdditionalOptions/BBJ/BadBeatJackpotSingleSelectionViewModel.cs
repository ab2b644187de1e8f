/*
 * Backs the jackpot picker of the BBJ option. It holds the items to choose from and forwards add,
 * edit and view commands to BadBeatJackpotService. A newly created jackpot is appended when the
 * create callback reports success. The owning option view model pushes in the game type and wallet
 * ids, which are passed along on create. Validation requires a selected item.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.BBJ
{
    internal class BadBeatJackpotSingleSelectionViewModel : GuidSingleSelectionViewModel<GuidItemViewModel>
    {
        private readonly BadBeatJackpotService jackpotService;

        private BLBaseGUID gameTypeId;
        private BLBaseGUID walletId;

        public BadBeatJackpotSingleSelectionViewModel(BadBeatJackpotService jackpotService)
        {
            this.jackpotService = jackpotService;
            // Command availability is read once from the service at construction and is not
            // refreshed afterwards.
            CreateEnabled = jackpotService.CreateEnabled;
            EditEnabled = jackpotService.EditEnabled;
            ViewEnabled = jackpotService.EditEnabled;
        }

        protected override void OnAdd()
        {
            // Uses the game type and wallet last set through SetGameTypeId and SetWalletId; either
            // is null until its first message has arrived.
            jackpotService.CreateForTable(walletId, gameTypeId, OnCreate);
        }

        protected override void OnEdit(GuidItemViewModel parameter)
        {
            jackpotService.Edit(parameter.Key);
        }

        protected override void OnView(GuidItemViewModel parameter)
        {
            jackpotService.Edit(parameter.Key);
        }

        /// <summary>
        /// Callback from CreateForTable; when isLoaded is false the list stays unchanged.
        /// </summary>
        private void OnCreate(bool isLoaded, JackpotName jackpotInfo)
        {
            if (isLoaded)
            {
                AddNewItem(new GuidItemViewModel(jackpotInfo.Id, jackpotInfo.Name));
            }
        }

        public void SetGameTypeId(BLBaseGUID gameTypeId)
        {
            this.gameTypeId = gameTypeId;
        }

        public void SetWalletId(BLBaseGUID walletId)
        {
            this.walletId = walletId;
        }

        /// <summary>
        /// A jackpot must be chosen; the option asks for it only while it is ticked.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(SelectedItem) && SelectedItem == null)
            {
                yield return new ValidationError("Choose a bad beat jackpot");
            }
        }
    }
}
