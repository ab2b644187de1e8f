using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.Games
{
    /// <summary>
    /// A casino game the server runs: its name and the wallet it is played in.
    /// </summary>
    public class BLCasinoGame
    {
        public BLCasinoGame(string name, BLBaseGUID wallet)
        {
            Name = name;
            Wallet = wallet;
        }

        public string Name { get; }

        public BLBaseGUID Wallet { get; }
    }
}
