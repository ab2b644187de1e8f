/*
 * Reads the server's TAGS and BAD_BEAT_JACKPOT feature flags once, at construction, and keeps them
 * as two read-only answers. A feature turned on or off afterwards is not seen by this instance.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// The licensed features the table group editor shows parts for.
    /// </summary>
    internal class TableGroupFeatureManagerService
    {
        public TableGroupFeatureManagerService(IServer server)
        {
            var features = new FeaturesService(server);
            TagsFeatureEnabled = features.HasFeature(FeatureKeys.TAGS);
            BadBeatJackpotFeatureEnabled = features.HasFeature(FeatureKeys.BAD_BEAT_JACKPOT);
        }

        public bool TagsFeatureEnabled { get; }

        public bool BadBeatJackpotFeatureEnabled { get; }
    }
}
