/*
 * Read-only contest jackpot settings built from a TContestJackpotSettings: fee, maximum fee, pot
 * part, the leaderboard schedule period and the leaderboard settings id.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLContestJackpotSettings : BLAbstractJackpotSettings
    {
        public BLContestJackpotSettings(TContestJackpotSettings transport, IServer server) {
            // Only the fee is converted with true as the second argument; the maximum fee and pot
            // part are converted with false.
            Fee = TLConverter.GetMoney(transport.fee, true);
            MaxFee = TLConverter.GetMoney(transport.maxFee, false);
            PotPart = TLConverter.GetMoney(transport.potPart, false);

            // The schedule period is resolved against the constants cached for this server in
            // SessionDataCache, using the leaderboard schedule period ids held there.
            var constants = SessionDataCache.Instance[server].Constants;

            LeaderboardScheduleType = new ContestSchedulePeriodEnumConverter(constants.LeaderboardSchedulePeriodIds).CreateEnum(TLConverterBase.GetBaseGUID(transport.contestScheduleType));
            LeaderboardSettingsId = new BLBaseGUID(transport.contestSettingsId);
        }

        public Money Fee { get; private set; }
        public Money MaxFee { get; private set; }
        public Money PotPart { get; private set; }
        public ContestSchedulePeriod LeaderboardScheduleType { get; private set; }
        public BLBaseGUID LeaderboardSettingsId { get; private set; }

        /// <summary>
        /// Returns an empty transport; none of the loaded values are copied into it.
        /// </summary>
        public override TAbstractJackpotSettings CreateTransport() {
            return new TContestJackpotSettings();
        }
    }
}
