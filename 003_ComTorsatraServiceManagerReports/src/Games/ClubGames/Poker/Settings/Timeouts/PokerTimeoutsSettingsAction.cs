using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    /// <summary>
    /// Tree action that opens the poker games settings (timeouts, delays, animations, inactivity,
    /// rematch, ticket reminder) of the server; the window loads them when it opens.
    /// </summary>
    internal class PokerTimeoutsSettingsAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Poker games settings";
        }

        protected override string Permission
        {
            get { return "Edit poker games settings"; }
        }

        protected override void Execute(IServer server)
        {
            new PokerTimeoutsSettingsWindow(CreateViewModel(server)).Show();
        }

        /// <summary>
        /// The window's view model with its services for the server.
        /// </summary>
        public static PokerTimeoutsSettingsViewModel CreateViewModel(IServer server)
        {
            return new PokerTimeoutsSettingsViewModel(new TimeoutsSettingsRepository(server), new MessageTemplateNavigationService(server),
                new FeaturesService(server), new SessionContext(server));
        }
    }
}
