/*
 * Per-game part of gold jackpot settings: run count, current odds, total revenue, target odds and
 * an editable maximum deviance percent for one game. It is built from a
 * TGoldJackpotGameTypeSetting, looks up the game name for the server in the DYID_GAME_NAMES
 * dictionary, and can be written back with CreateTransport. Instances compare by game name, which
 * BLGoldJackpotSettings relies on to sort its list.
 */
using System;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLGoldJackpotGameTypeSettings : ITransportable<TGoldJackpotGameTypeSetting>, IComparable<BLGoldJackpotGameTypeSettings>
    {
        private readonly int countRun;
        private readonly double currentOdds;
        private readonly BLBaseGUID gameId;
        /// <summary>
        /// The only field that can change after construction, through MaxDeviancePercent.
        /// </summary>
        private double maxDeviancePercent;
        private readonly BLTargetOdds[] targetOdds;
        private readonly Money totalRevenue;
        private readonly string gameName;

        public BLGoldJackpotGameTypeSettings(TGoldJackpotGameTypeSetting transport, IServer server) {
            countRun = transport.countRun;
            currentOdds = transport.currentOdds;

            gameId = new BLBaseGUID(transport.gameId);
            maxDeviancePercent = transport.maxDeviancePercent;
            totalRevenue = TLConverter.GetMoney(transport.totalRevenue, false);

            // The name is looked up once, by game id, so it reflects the dictionary at
            // construction time.
            var gameNamesDict = Com.Torsatra.ServiceManager.Reports.Common.Dictionaries.AllDictionaries.Instance.GetDictionary("DYID_GAME_NAMES", server);
            gameName = gameNamesDict[gameId];

            // transport.targetOdds must not be null; an empty array gives an empty result, and
            // otherwise each element gets its own BLTargetOdds wrapper.
            int count = transport.targetOdds.Length;
            targetOdds = new BLTargetOdds[count];

            for (int i = 0; i < count; i++) {
                targetOdds[i] = new BLTargetOdds(transport.targetOdds[i]);
            }
        }

        public int CountRun
        {
            get { return countRun; }
        }

        public double CurrentOdds
        {
            get { return currentOdds; }
        }

        public BLBaseGUID GameId
        {
            get { return gameId; }
        }

        public double MaxDeviancePercent
        {
            get { return maxDeviancePercent; }
            set { maxDeviancePercent = value; }
        }

        public BLTargetOdds[] TargetOdds
        {
            get { return targetOdds; }
        }

        public Money TotalRevenue
        {
            get { return totalRevenue; }
        }

        public string GameName {
            get {
                return gameName;
            }
        }

        /// <summary>
        /// Copies every field except the game name, which is looked up again from the id on the
        /// next load.
        /// </summary>
        public TGoldJackpotGameTypeSetting CreateTransport() {
            return new TGoldJackpotGameTypeSetting {
                countRun = countRun,
                currentOdds = currentOdds,
                gameId= TLConverter.PrepareGuid(gameId),
                maxDeviancePercent = maxDeviancePercent,
                targetOdds = TLConverter.PrepareBizObjectListToTransportArray<TTargetOdds, BLTargetOdds>(targetOdds),
                totalRevenue = TLConverter.PrepareMoney(totalRevenue)
            };
        }

        /// <summary>
        /// Orders by game name with string.CompareTo, which compares by the current culture; this
        /// item's name must not be null, and a null name on the other item sorts it first.
        /// </summary>
        public int CompareTo(BLGoldJackpotGameTypeSettings other) {
            return gameName.CompareTo(other.gameName);
        }
    }
}
