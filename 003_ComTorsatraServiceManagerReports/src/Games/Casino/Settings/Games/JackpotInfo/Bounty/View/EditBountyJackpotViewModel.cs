/*
 * Editor for an existing bounty jackpot. LoadSettings fetches it by id, keeps the object and fills
 * the general settings before returning its bounty settings to the base class. Save changes that
 * same object, taking only the current and initial amounts from the general settings plus the new
 * bounty settings. It then asks the freeroll checker before sending the object with SetJackpot.
 */
using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class EditBountyJackpotViewModel : BountyJackpotViewModel
{
    private readonly BLBaseGUID jackpotId;
    private readonly JackpotRepository repository;
    private readonly Action<bool, BountyJackpotItem>? onSave;
    /// <summary>
    /// Set only by a successful LoadSettings; Save depends on it.
    /// </summary>
    private BountyJackpot? jackpot;

    public EditBountyJackpotViewModel(
        BLBaseGUID jackpotId, 
        SessionContext context,
        JackpotRepository repository,
        Action<bool, BountyJackpotItem>? onSave) : base(OperationType.Edit, context)
    {
        this.jackpotId = jackpotId;
        this.repository = repository;
        this.onSave = onSave;
    }

    protected override async Task<CallResult<BountyJackpotSettings>> LoadSettings()
    {
        var result = await repository.GetBountyJackpot(jackpotId);
        if (!result.IsLoaded)
        {
            // An empty result makes the base class skip SetJackpotSettings.
            return CallResult<BountyJackpotSettings>.Empty;
        }

        jackpot = result.Value;
        
        GeneralSettingsViewModel.SetSettings(jackpot!.GeneralSettings);
        return new CallResult<BountyJackpotSettings>(jackpot.BountySettings);
    }

    protected override async Task Save()
    {
        var bountySettings = SaveSettings();
        jackpot!.GeneralSettings.CurrentAmount = GeneralSettingsViewModel.CurrentAmount;
        jackpot.GeneralSettings.InitialAmount = GeneralSettingsViewModel.InitialAmount;
        jackpot.BountySettings = bountySettings;

        var freerollChecker = new BountyLinkedFreerollChecker(jackpot, repository);
        // On cancel the method returns without a server call, though the in-memory jackpot already
        // holds the edits.
        if (!await freerollChecker.SaveAnyway())
        {
            return;
        }
        
        var result = await repository.SetJackpot(jackpot, null);
        OnSave(result.IsLoaded);
        var item = result.IsLoaded
            ? new BountyJackpotItem(result.Value.Id, result.Value.Name, IsPrizesByBuyIn)
            : null!;
        onSave?.Invoke(result.IsLoaded, item);
    }
}
