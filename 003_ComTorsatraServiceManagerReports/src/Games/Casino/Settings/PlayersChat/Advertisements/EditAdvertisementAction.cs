/*
 * A single-selection action, guarded by the "Edit advertisement" permission, that opens the
 * advertisements editor for the chosen row.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// Opens the chat advertisements editor with the selected advertisement chosen.
    /// </summary>
    internal class EditAdvertisementAction : SingleSelectionAction
    {
        public override string GetCaption() => "Edit advertisement";

        protected override string Permission => "Edit advertisement";

        protected override void Execute(BLBase selectedObject)
        {
            // The selected row must be an AdvertisementReport, or the cast throws. Its Guid and
            // server go to AdvertisementsActionLogic, which is then called.
            new AdvertisementsActionLogic(((AdvertisementReport)selectedObject).Guid, selectedObject.Server).Call();
        }
    }
}
