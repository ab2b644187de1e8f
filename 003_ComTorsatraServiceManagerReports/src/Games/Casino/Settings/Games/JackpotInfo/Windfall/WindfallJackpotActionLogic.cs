/*
 * Runs the windfall jackpot dialog. Call loads session data, fills the shared bean with wallet
 * names and currency codes, shows the presenter, then loads the jackpot and reports the result
 * through bean.OnLoad. The bean carries Save and EditPokerWindfallSettings back to this class.
 * Both use the jackpot and repository that Call sets, so Call must run first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

internal class WindfallJackpotActionLogic
{
    private readonly WindfallJackpotBean bean;
    private readonly IServer server;
    private BLConstants constants;
    private JackpotRepository jackpotRepository;
    private BLSessionData sessionData;
    private BLWindfallJackpot windfallJackpot;

    public WindfallJackpotActionLogic(IServer server)
    {
        this.server = server;
        // The bean's callbacks are bound here so they exist before the form is shown.
        bean = new WindfallJackpotBean
        {
            Save = Save,
            EditPokerWindfallSettings = EditPokerWindfallSettings
        };
    }

    public async Task Call(BLBaseGUID jackpotId)
    {
        jackpotRepository = new JackpotRepository(server);
        sessionData = SessionDataCache.Instance[server];
        constants = sessionData.Constants;
        bean.WalletTypes = sessionData.GetWalletNames(WalletAttributes.Games);
        bean.CurrencyCodes = new Dictionary<BLBaseGUID, string>();
        // The keys come from a dictionary, so Add never meets a duplicate.
        foreach (var walletType in bean.WalletTypes.Keys)
        {
            bean.CurrencyCodes.Add(walletType, sessionData.GetWalletCurrencyCode(walletType));
        }

        var presenter = new WindfallJackpotPresenter(new WindfallJackpotForm(), bean);
        // The form is shown before the jackpot is loaded; its data arrives later through
        // bean.OnLoad.
        presenter.Show();
        var result = await jackpotRepository.GetJackpot<BLWindfallJackpot>(jackpotId);
        LoadWindfallJackpotCompleted(result);
    }

    public event Action<bool, JackpotName> OnSaved;

    private void LoadWindfallJackpotCompleted(CallResult<BLWindfallJackpot> result)
    {
        // On a failed load the jackpot field is not assigned, and OnLoad still receives false.
        if (result.IsLoaded)
        {
            windfallJackpot = result.Value;
            bean.WindfallJackpot = windfallJackpot;
            var walletIdAndReadOnly = windfallJackpot.WindfallJackpotSettings.WindfallStatus;
            // The status id and the server constants decide whether the poker windfall settings
            // are editable. EditPokerWindfallSettings then opens them for edit or for view
            // accordingly.
            bean.WindfallSettingsEdited = PokerWindfallSettingsActionLogic.IsEditable(constants, walletIdAndReadOnly);
        }
        bean.OnLoad?.Invoke(result.IsLoaded);
    }

    private void EditPokerWindfallSettings()
    {
        var windfallSettingsId = windfallJackpot.WindfallJackpotSettings.WindfallSettingsId;
        var windfallSettings = new PokerWindfallSettingsActionLogic(server);
        if (bean.WindfallSettingsEdited)
        {
            windfallSettings.Edit(windfallSettingsId);
        }
        else
        {
            windfallSettings.View(windfallSettingsId);
        }
    }

    /// <summary>
    /// Because this method is async void, errors are caught here and passed to MessageHelper. A
    /// result that is not loaded reaches both bean.OnSave and OnSaved as false.
    /// </summary>
    private async void Save()
    {
        try
        {
            var result = await jackpotRepository.SetJackpot(windfallJackpot, bean.Comment);
            bean.OnSave?.Invoke(result.IsLoaded);
            OnSaved?.Invoke(result.IsLoaded, result.Value);
        }
        catch (Exception exception)
        {
            MessageHelper.ProcessError(exception);
        }
    }
}
