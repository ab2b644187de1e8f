/*
 * Converts poker high hand bonus parameters between the transport object and the settings class.
 * The same six fields are mapped each way, so a round trip keeps every value.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.PokerHighHandBonusParameters.Transport
{
    internal static class PokerHighHandBonusParametersTransportConverter
    {
        public static PokerHighHandBonusContestSettingParameters Create(this THhbParameters transport)
        {
            // The three constructor-only values are passed first; the settable ones follow in the
            // initializer because the constructor does not take them.
            return new PokerHighHandBonusContestSettingParameters(transport.gameType.GetBaseGUID(), transport.minCombination.GetBaseGUID(), transport.minThreeActivePlayers)
                   {
                       MinRake = transport.minRake.GetDecimal(),
                       WinWithoutShowdown = transport.winWithoutShowdown,
                       CombinationMustIncludeBothPocketCards = transport.combinationMustIncludeBothPocketCards
                   };
        }

        public static THhbParameters CreateTransport(this PokerHighHandBonusContestSettingParameters contestSettingParameters)
        {
            // GUIDs go through PrepareGuid and the rake through PrepareDecimal, the reverse of
            // GetBaseGUID and GetDecimal in Create.
            return new THhbParameters
                   {
                       combinationMustIncludeBothPocketCards = contestSettingParameters.CombinationMustIncludeBothPocketCards,
                       gameType = contestSettingParameters.GameType.PrepareGuid(),
                       minThreeActivePlayers = contestSettingParameters.MinThreeActivePlayers,
                       minCombination = contestSettingParameters.MinCombination.PrepareGuid(),
                       minRake = contestSettingParameters.MinRake.PrepareDecimal(),
                       winWithoutShowdown = contestSettingParameters.WinWithoutShowdown
                   };
        }
    }
}
