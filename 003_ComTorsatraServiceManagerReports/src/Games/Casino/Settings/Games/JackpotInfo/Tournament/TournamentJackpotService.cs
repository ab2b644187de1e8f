/*
 * Opens the create and edit windows for tournament jackpots on one server. The create and edit
 * permission flags are checked once when the service is constructed and are not refreshed later.
 * Each Create or Edit call builds its own JackpotRepository, SessionContext, view model and
 * TournamentJackpotWindow, so separate windows share no state.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

public class TournamentJackpotService
{
    private readonly IServer server;

    public TournamentJackpotService(IServer server)
    {
        this.server = server;
        this.CreateEnabled = PermissionsUtils.Check(CreatePermission, server);
        EditEnabled = PermissionsUtils.Check("Edit jackpot", server);
    }

    /// <summary>
    /// CreateTournamentJackpotAction also uses this string as its required permission, so the menu
    /// check and CreateEnabled test the same right.
    /// </summary>
    public static string CreatePermission => "Create tournament jackpot";

    public bool CreateEnabled { get; }

    public bool EditEnabled { get; }

    /// <summary>
    /// The optional action is passed to the view model. After a save it is called with the success
    /// flag and the returned jackpot name.
    /// </summary>
    public void Create(Action<bool, JackpotName> action = null)
    {
        var repository = new JackpotRepository(server);
        var context = new SessionContext(server);
        var viewModel = new CreateTournamentJackpotViewModel(repository, context, action);
        TournamentJackpotWindow window = new TournamentJackpotWindow(viewModel);
        window.Show();
    }

    /// <summary>
    /// The window is shown before the jackpot is fetched. Loading happens through the view model's
    /// Load method.
    /// </summary>
    public void Edit(BLBaseGUID jackpotId)
    {
        var repository = new JackpotRepository(server);
        var context = new SessionContext(server);
        var viewModel = new EditTournamentJackpotViewModel(jackpotId, repository, context);
        TournamentJackpotWindow window = new TournamentJackpotWindow(viewModel);
        window.Show();
    }
}
