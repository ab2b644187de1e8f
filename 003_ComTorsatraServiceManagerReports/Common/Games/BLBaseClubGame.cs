using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.Games
{
    /// <summary>
    /// A club game (poker or Chinese poker): a game played at tables with a number of seats
    /// between MinSeats and MaxSeats.
    /// </summary>
    public class BLBaseClubGame : BLBaseGame
    {
        public BLBaseClubGame(string name, string caption, BLBaseGUID gameType, GameMetaType gameMetaType, BLBaseGUID wallet, int minSeats, int maxSeats)
            : base(name, caption, gameType, gameMetaType, wallet)
        {
            MinSeats = minSeats;
            MaxSeats = maxSeats;
        }

        public int MinSeats { get; }

        public int MaxSeats { get; }
    }
}
