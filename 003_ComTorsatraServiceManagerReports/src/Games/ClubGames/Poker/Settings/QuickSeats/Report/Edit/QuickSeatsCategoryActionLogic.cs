/*
 * Opens the quick-seat category editor window for one block, in edit or clone mode. The
 * constructor wires a category service and an init service to the given server. One messenger
 * instance is shared by the views factory and the blocks list view model, so their view models can
 * exchange messages. Edit and Clone each fetch the category's init data, build and show a new
 * window, then hand the same init data to the returned view model.
 */
using System.Security.Policy;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.Edit {
  internal class QuickSeatsCategoryActionLogic {
    private readonly QuickSeatCategoryService quickSeatCategoryService;
    private readonly QuickSeatCategoryInitService quickSeatCategoryInitService;
    private readonly DevExpress.Mvvm.Messenger messenger;
    private readonly DialogService dialogService;
    private readonly QuickSeatViewsFactory quickSeatViewsFactory;

    /// <summary>
    /// All dependencies are built per instance, so each action execution that creates this class
    /// gets its own service graph and messenger.
    /// </summary>
    public QuickSeatsCategoryActionLogic (IServer server) {
      quickSeatCategoryService =
        new QuickSeatCategoryService (new QuickSeatRepository (server), new UsedTagsRepository (server), new AccessRuleRepository (server), new InternalLinksDataService (server), new SessionContext (server));
      quickSeatCategoryInitService = new QuickSeatCategoryInitService (server);
      messenger = new DevExpress.Mvvm.Messenger ();
      dialogService = new DialogService ();
      quickSeatViewsFactory = new QuickSeatViewsFactory (server, messenger);
    }

    /// <summary>
    /// Builds the view chain from the init data's block UI types: a view factory per UI type, then
    /// the blocks list, the category view model and its window. The window is shown before the
    /// caller loads data into the returned view model.
    /// </summary>
    private QuickSeatsCategoryViewModel Show (QuickSeatInitData quickSeatInitData) {
      var quickSeatUiTypes = quickSeatInitData.QuickSeatBlockUiTypes;
      var viewModelsFactories = quickSeatViewsFactory.CreateQuickSeatUiTypeViewFactories (quickSeatUiTypes);

      var quickSeatBlocksListViewModel = new QuickSeatBlocksListViewModel (viewModelsFactories, messenger);
      var quickSeatsCategoryViewModel = new QuickSeatsCategoryViewModel (quickSeatCategoryService, quickSeatBlocksListViewModel, dialogService);
      var quickSeatsCategoryWindow = new QuickSeatsCategoryWindow (quickSeatsCategoryViewModel);
      quickSeatsCategoryWindow.Show ();

      return quickSeatsCategoryViewModel;
    }

    public void Edit (BLBaseGUID quickSeatBlockId, BLBaseGUID categoryId) {
      var quickSeatInitData = quickSeatCategoryInitService.GetQuickSeatInitData (categoryId);

      Show (quickSeatInitData).Edit (quickSeatBlockId, categoryId, quickSeatInitData);
    }

    public void Clone (BLBaseGUID quickSeatBlockId, BLBaseGUID categoryId) {
      var quickSeatInitData = quickSeatCategoryInitService.GetQuickSeatInitData (categoryId);

      Show (quickSeatInitData).Clone (quickSeatBlockId, categoryId, quickSeatInitData);
    }
  }
}
