/*
 * Shows multiplier tables per stake, with a fixed header for the range column and a command that
 * opens the help page on differing prizes by stakes.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Multipliers
{
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View;
using DevExpress.Mvvm;

class MultipliersByStakesViewModel : WalletRangedValuesViewModel
{
    private readonly WebDocPageUrl webDocPageUrl;

    public MultipliersByStakesViewModel(
        WalletRangedValues walletPointsMultipliers,
        SessionContext context) : base(walletPointsMultipliers, context)
    {
        webDocPageUrl = context.WebDocPageUrl;

        OpenHelpPageCommand = new DelegateCommand(OpenHelpPage);

        RangeColumnHeader = "Table high stake";
    }


    public DelegateCommand OpenHelpPageCommand { get; }

    /// <summary>
    /// Marks itself and each range view model present at the time as read-only, so it must be
    /// called again after the tables are rebuilt.
    /// </summary>
    public void SetReadOnly()
    {
        IsReadOnly = true;

        foreach (var viewModel in RangeViewModels)
        {
            viewModel.IsReadOnly = true;
        }
    }

    private void OpenHelpPage()
    {
        WebDocPages.DOCS_URL_CONTESTS_CASHDROP_HOW_TO_DIFFER_PRIZES_BY_STAKES.Open(webDocPageUrl);
    }
}
}
