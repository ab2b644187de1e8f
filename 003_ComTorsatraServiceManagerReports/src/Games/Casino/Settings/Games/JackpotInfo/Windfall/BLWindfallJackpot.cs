/*
 * Business-layer windfall jackpot. The id, name, wallet and settings are fixed at construction,
 * while CurrentAmount is settable and stays 0 until assigned.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

public class BLWindfallJackpot : Jackpot
{
    public BLWindfallJackpot(BLBaseGUID id, string name, BLBaseGUID walletId, BLWindfallJackpotSettings settings) : base(id)
    {
        Name = name;
        WalletId = walletId;
        WindfallJackpotSettings = settings;
    }

    public string Name { get; }
    public decimal CurrentAmount { get; set; }
    public BLBaseGUID WalletId { get; }
    public BLWindfallJackpotSettings WindfallJackpotSettings { get; }
}
