using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.Games
{
    /// <summary>
    /// A game the server runs, as the games config names it: its name (the key tables and
    /// tournaments name it by), caption, game type, family and the wallet it is played in.
    /// </summary>
    public abstract class BLBaseGame
    {
        protected BLBaseGame(string name, string caption, BLBaseGUID gameType, GameMetaType gameMetaType, BLBaseGUID wallet)
        {
            Name = name;
            Caption = caption;
            GameType = gameType;
            GameMetaType = gameMetaType;
            Wallet = wallet;
        }

        public string Name { get; }

        public string Caption { get; }

        public BLBaseGUID GameType { get; }

        public GameMetaType GameMetaType { get; }

        public BLBaseGUID Wallet { get; }
    }
}
