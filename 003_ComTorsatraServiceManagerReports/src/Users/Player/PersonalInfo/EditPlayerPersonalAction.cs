namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo
{
    using System.Linq;
    using BizLogic;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using ReportsBase;
    using Verification;
    using View;

    /// <summary>
    /// Opens the personal data of the player explorer's player (the first, when it is opened for
    /// several).
    /// </summary>
    internal class EditPlayerPersonalAction : ActionBase
    {
        protected override string Permission => "Edit player personal data (Player Explorer)";

        public override string GetCaption() => "Personal data";

        public override ActionState CheckActionState(ActionArgs args)
        {
            return args.Controller.GetRootObject() is BLGUIDList ids && ids.Count > 0 ? ActionState.Normal : ActionState.Disabled;
        }

        protected override void Execute(ActionArgs args)
        {
            var server = args.Controller.CurrentServer;
            var playerId = ((BLGUIDList)args.Controller.GetRootObject()).First();
            new PlayerPersonalWindow(CreateViewModel(playerId, server)).Show();
        }

        /// <summary>
        /// The window's view model for the player on the server.
        /// </summary>
        public static PlayerPersonalViewModel CreateViewModel(BLBaseGUID playerId, IServer server)
        {
            return new PlayerPersonalViewModel(playerId, new SessionContext(server), new PlayerPersonalRepository(server),
                new PlayerPersonalService(server), new VerificationService(server));
        }
    }
}
