/*
 * Runs rake structure create, view and edit actions against one server. The three permission flags
 * are checked once in the constructor against the permission names passed in. Each action builds a
 * fresh RakeStructureActionLogic. Create and edit attach the caller's callback to AfterSave before
 * starting, so the caller receives the saved item.
 */
using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;

internal class RakeStructureNavigationService
{
    private readonly IServer server;

    public RakeStructureNavigationService(IServer server, string createPermission, string editPermission, string viewPermission)
    {
        this.server = server;
        // The flags are evaluated once here, so a later permission change only shows in a new
        // instance.
        CreateEnabled = PermissionsUtils.Check(createPermission, server);
        EditEnabled = PermissionsUtils.Check(editPermission, server);
        ViewEnabled = PermissionsUtils.Check(viewPermission, server);
    }

    public bool ViewEnabled { get; }

    public bool CreateEnabled { get; }

    public bool EditEnabled { get; }

    public void Add(Action<bool, BLRakeStructureListItem> action)
    {
        var actionLogic = new RakeStructureActionLogic(server);
        // The handler is subscribed before Create runs, so the save result reaches the caller.
        actionLogic.AfterSave += action;
        actionLogic.Create();
    }

    public void View(BLBaseGUID levelStructureId)
    {
        var actionLogic = new RakeStructureActionLogic(server);
        actionLogic.View(levelStructureId);
    }

    public void Edit(BLBaseGUID levelStructureId, Action<bool, BLRakeStructureListItem> action)
    {
        var actionLogic = new RakeStructureActionLogic(server);
        actionLogic.AfterSave += action;
        actionLogic.Edit(levelStructureId);
    }
}
