using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands
{
    /// <summary>
    /// Play a number of hands at the filtered tables, with the conditions a hand must meet to count.
    /// </summary>
    internal class PlayHandsMission : PokerTablesMission
    {
        public PlayHandsMission(IReadOnlyList<MissionName> names, int handsNumber) : base(names)
        {
            HandsNumber = handsNumber;
        }

        public override MissionType MissionType => Missions.MissionType.PlayHands;

        public int HandsNumber { get; set; }
        public bool InSingleEvent { get; set; }
        public bool HandsMustBeWinInRow { get; set; }
        public bool PlayerMustPlaceBet { get; set; }
        public bool PlayerMustPlaceBetOnAllStreets { get; set; }
        public bool PlayerMustShowdown { get; set; }
        public bool PlayerMustWin { get; set; }
    }
}
