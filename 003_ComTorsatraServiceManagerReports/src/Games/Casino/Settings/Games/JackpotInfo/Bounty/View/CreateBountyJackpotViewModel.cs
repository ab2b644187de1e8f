/*
 * Editor for a new bounty jackpot. Default settings come from a factory. Saving combines general
 * and bounty settings into a new jackpot, sends it to the repository, and reports the outcome both
 * to the base OnSave and to the optional callback.
 */
using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class CreateBountyJackpotViewModel : BountyJackpotViewModel
{
    private readonly JackpotRepository repository;
    private readonly Action<bool, BountyJackpotItem>? onSave;

    public CreateBountyJackpotViewModel(
        SessionContext context,
        JackpotRepository repository,
        Action<bool, BountyJackpotItem>? onSave) : base(OperationType.Create, context)
    {
        this.repository = repository;
        this.onSave = onSave;
    }

    protected override Task<CallResult<BountyJackpotSettings>> LoadSettings()
    {
        // Starting values come from the factory, which is given the repository and session
        // context.
        var factory = new BountyJackpotSettingsFactory(repository, context);
        return factory.Create();
    }

    protected override async Task Save()
    {
        var generalSettings = GeneralSettingsViewModel.GetSettings();
        // SaveSettings also writes the edited winners into the appearance before the jackpot is
        // assembled.
        var bountySettings = SaveSettings();
        var jackpot = new BountyJackpot(generalSettings, bountySettings);

        var result = await repository.CreateBountyJackpot(jackpot);
        // The item is built from result.Value only when the call succeeded.
        OnSave(result.IsLoaded);
        var item = result.IsLoaded
            ? new BountyJackpotItem(result.Value.Id, result.Value.Name, IsPrizesByBuyIn)
            : null!;
        // On failure the callback gets false and a null item.
        onSave?.Invoke(result.IsLoaded, item);
    }
}
