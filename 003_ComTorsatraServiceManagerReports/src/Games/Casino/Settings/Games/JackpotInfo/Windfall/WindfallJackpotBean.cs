/*
 * Data and callbacks shared between the windfall jackpot logic and its form. The logic assigns
 * Save and EditPokerWindfallSettings, fills the data, and invokes OnLoad and OnSave only when they
 * are set.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

internal class WindfallJackpotBean
{
    // for notifying the form of the loaded windfall jackpot
    public Action<bool> OnLoad;
    public Action Save;
    public Action<bool> OnSave;
    public Action EditPokerWindfallSettings;

    public BLWindfallJackpot WindfallJackpot { get; set; }
    public IDictionary<BLBaseGUID, string> CurrencyCodes { get; set; }
    public IReadOnlyDictionary<BLBaseGUID, string> WalletTypes { get; set; }

    public bool WindfallSettingsEdited { get; set; }
    public string Comment { get; set; }
}
