using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the areas an access rule (a players filter) applies to.
    /// </summary>
    public class BLUserAccessAreas
    {
        public BLUserAccessAreas(TUserAccessAreas transport)
        {
            NewsPlayersFilter = transport?.newsPlayersFilter.GetBaseGUID();
            PromoCodePlayersFilter = transport?.promoCodePlayersFilter.GetBaseGUID();
            PokerTables = transport?.pokerTables.GetBaseGUID();
        }

        /// <summary>
        /// The players a news record is shown to.
        /// </summary>
        public BLBaseGUID NewsPlayersFilter { get; }

        public BLBaseGUID PromoCodePlayersFilter { get; }

        /// <summary>
        /// The players who may take a seat at (or come back to) a poker table group's tables.
        /// </summary>
        public BLBaseGUID PokerTables { get; }
    }

    /// <summary>
    /// The ids of the formats of a news record's content.
    /// </summary>
    public class ContentFormats
    {
        public ContentFormats(TContentFormats transport)
        {
            Banner = transport?.banner.GetBaseGUID();
            IconText = transport?.iconText.GetBaseGUID();
            OrientedBanner = transport?.orientedBanner.GetBaseGUID();
            ShortFull = transport?.shortFull.GetBaseGUID();
            Text = transport?.text.GetBaseGUID();
        }

        public BLBaseGUID Banner { get; }

        public BLBaseGUID IconText { get; }

        public BLBaseGUID OrientedBanner { get; }

        public BLBaseGUID ShortFull { get; }

        public BLBaseGUID Text { get; }
    }

    /// <summary>
    /// The ids of the kinds of link a message (a news record) may lead to inside the client.
    /// </summary>
    public class BLMessageInternalLinkTypes
    {
        public BLMessageInternalLinkTypes(TMessageInternalLinkTypes transport)
        {
            Url = transport?.url.GetBaseGUID();
            Game = transport?.game.GetBaseGUID();
            Cashier = transport?.cashier.GetBaseGUID();
        }

        public BLBaseGUID Url { get; }

        public BLBaseGUID Game { get; }

        public BLBaseGUID Cashier { get; }
    }
}
