/*
 * A server tree action captioned "Add advertisement", checked against a permission of the same
 * name. Running it opens the advertisement editor in create mode for the chosen server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// Action for executing Add advertisement command
    /// </summary>
    class AddAdvertisementsAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Add advertisement";
        }

        protected override string Permission => "Add advertisement";

        protected override void Execute(IServer server)
        {
            // The server-only constructor selects create mode, so no advertisement is preselected
            // after loading.
            new AdvertisementsActionLogic(server).Call();
        }
    }
}
