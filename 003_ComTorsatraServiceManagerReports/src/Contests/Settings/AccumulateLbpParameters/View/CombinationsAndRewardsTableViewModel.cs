using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View
{
    /// <summary>
    /// The rewards table of one game type: the points for a win, a loss and a fold per combination.
    /// Save hands a copy of the rows back through CombinationsAndRewardsChangedMessage.
    /// </summary>
    internal class CombinationsAndRewardsTableViewModel
    {
        private readonly IMessenger messenger;

        public CombinationsAndRewardsTableViewModel(IMessenger messenger)
        {
            this.messenger = messenger;
        }

        /// <summary>
        /// The rows being edited, copies of the ones given to Init.
        /// </summary>
        public IReadOnlyList<CombinationsAndRewardsTableRow> Rows { get; private set; }

        /// <summary>
        /// The combinations' names by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> Combinations { get; private set; }

        public BLBaseGUID GameType { get; private set; }

        /// <summary>
        /// Starts editing copies of the rows, so nothing changes until Save.
        /// </summary>
        public void Init(IReadOnlyList<CombinationsAndRewardsTableRow> rows, IReadOnlyDictionary<BLBaseGUID, string> combinations, BLBaseGUID gameType)
        {
            Rows = rows.Select(row => new CombinationsAndRewardsTableRow(row.CombinationId)
            {
                PointsForWin = row.PointsForWin,
                PointsForLoss = row.PointsForLoss,
                PointsForFold = row.PointsForFold
            }).ToList();
            Combinations = combinations;
            GameType = gameType;
        }

        /// <summary>
        /// The name of a row's combination, or its id when the game type does not list it.
        /// </summary>
        public string GetCombinationName(CombinationsAndRewardsTableRow row)
        {
            return Combinations.TryGetValue(row.CombinationId, out var name) ? name : row.CombinationId.Value;
        }

        public void Save()
        {
            messenger.Send(new CombinationsAndRewardsChangedMessage(Rows));
        }
    }
}
