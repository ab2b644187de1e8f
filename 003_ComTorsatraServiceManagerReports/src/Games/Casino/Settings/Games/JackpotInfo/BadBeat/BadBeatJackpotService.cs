/*
 * Opens the bad beat jackpot editor window in one of three ways: a blank create, a create preset
 * to a wallet and game type that reports back through a callback, or an edit of an existing
 * jackpot by id. The constructor builds one session context and one repository and passes both to
 * every view model it creates. It checks the create and edit permissions once, so the two flags
 * keep the result from construction time.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    public class BadBeatJackpotService
    {
        /// <summary>
        /// The tree action uses this text as its permission too, so the menu entry and
        /// CreateEnabled depend on the same right.
        /// </summary>
        public static string CreatePermission => "Create bad beat jackpot";

        private readonly SessionContext context;
        private readonly JackpotRepository repository;

        public BadBeatJackpotService(IServer server)
        {
            context = new SessionContext(server);
            repository = new JackpotRepository(server);

            CreateEnabled = PermissionsUtils.Check(CreatePermission, server);
            EditEnabled = PermissionsUtils.Check("Edit jackpot", server);
        }

        public bool CreateEnabled { get; }
        public bool EditEnabled { get; }

        public void Create()
        {
            var window = new BadBeatJackpotWindow(new CreateBadBeatJackpotViewModel(
                context, repository));
            window.Show();
        }

        public void CreateForTable(BLBaseGUID walletId, BLBaseGUID gameTypeId, Action<bool, JackpotName> onSave)
        {
            var window = new BadBeatJackpotWindow(new CreateBadBeatJackpotViewModel(
                walletId, gameTypeId, context, repository, onSave));
            window.Show();
        }

        public void Edit(BLBaseGUID jackpotId)
        {
            var window = new BadBeatJackpotWindow(new EditBadBeatJackpotViewModel(
                jackpotId, context, repository));
            window.Show();
        }
    }
}
