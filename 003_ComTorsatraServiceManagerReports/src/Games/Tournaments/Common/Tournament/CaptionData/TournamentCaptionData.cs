using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.CaptionData
{
    /// <summary>
    /// What an object found by a search is called by: its name.
    /// </summary>
    internal class BaseCaptionData
    {
        protected BaseCaptionData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// What a tournament is called by: its name, kind, total buy-in and start.
    /// </summary>
    internal class TournamentCaptionData : BaseCaptionData
    {
        public TournamentCaptionData(TTournamentCaption caption, IServer server)
            : base(caption?.name)
        {
            var tourneyType = caption?.tourneyType.GetBaseGUID();
            if (tourneyType != null)
            {
                TourneyType = new TourneyTypeEnumConverter(SessionDataCache.Instance[server].Constants.TourneyTypes).CreateEnum(tourneyType);
            }

            TotalCost = new Money(caption?.totalCost == null ? 0m : TLConverter.GetDecimal(caption.totalCost), caption?.walletType.GetBaseGUID());
            StartDate = caption?.startDate;
        }

        public TourneyTypes? TourneyType { get; }

        public Money TotalCost { get; }

        public DateTime? StartDate { get; }
    }
}
