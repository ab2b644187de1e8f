/*
 * Turns a transport min-combination config into a BadBeatMinCombinationConfig during construction
 * and exposes the result through Value.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using System.Linq;
using TLConverter = Com.Torsatra.ServiceManager.Reports.Common.TLConverter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.Transport
{
    public class BadBeatConfigTransportConverter
    {
        public BadBeatConfigTransportConverter(TBadBeatMinCombinationConfig transport, IServer server)
        {
            var gameType = TLConverter.GetBaseGUID(transport.gameType);
            // Each transport combination is converted, and the results are collected into a list.
            // The config constructor reads the sequence twice, once to index by id and once by
            // group.
            var combinations = transport.combinations
                .Select(combination => CombinationTransportConverter.Create(combination));
            Value = new BadBeatMinCombinationConfig(gameType, combinations.ToList());
        }

        public BadBeatMinCombinationConfig Value { get; }
    }
}
