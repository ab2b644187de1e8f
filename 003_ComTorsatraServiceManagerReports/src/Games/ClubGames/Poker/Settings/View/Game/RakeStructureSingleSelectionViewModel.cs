/*
 * Single-selection list of rake structures. Its add, edit and view buttons are enabled by the
 * permission flags of a RakeStructureNavigationService, and its actions go through that service.
 * After a create or edit, the callback either adds the new structure to the list or updates the
 * name of the existing entry, keyed by its Guid.
 */
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;

internal class RakeStructureSingleSelectionViewModel : GuidSingleSelectionViewModel<GuidItemViewModel>
{
    private readonly RakeStructureNavigationService accessRuleNavigationService;

    public RakeStructureSingleSelectionViewModel(RakeStructureNavigationService accessRuleNavigationService)
    {
        this.accessRuleNavigationService = accessRuleNavigationService;
        CreateEnabled = accessRuleNavigationService.CreateEnabled;
        ViewEnabled = accessRuleNavigationService.ViewEnabled;
        EditEnabled = accessRuleNavigationService.EditEnabled;
    }

    protected override void OnAdd()
    {
        accessRuleNavigationService.Add(OnCreate);
    }

    protected override void OnEdit(GuidItemViewModel parameter)
    {
        accessRuleNavigationService.Edit(parameter.Key, OnSave);
    }

    protected override void OnView(GuidItemViewModel parameter)
    {
        accessRuleNavigationService.View(parameter.Key);
    }

    private void OnCreate(bool isLoaded, BLRakeStructureListItem rakeStructure)
    {
        // When the first argument is false, the list is left unchanged.
        if (isLoaded)
            AddNewItem(new GuidItemViewModel(rakeStructure.Guid, rakeStructure.Name, true, true), true);
    }

    private void OnSave(bool isLoaded, BLRakeStructureListItem rakeStructure)
    {
        // Only the displayed name is refreshed; the entry is found by rakeStructure.Guid.
        if (isLoaded)
            UpdateItem(rakeStructure.Guid, rakeStructure.Name);
    }
}
