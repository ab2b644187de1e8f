using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Business logic arguments for setting a poker table group.
    /// </summary>
    internal class BLSetPokerTableGroupStatusArgs : ITransportable<TSetPokerTableGroupStatusArgs>
    {
        private readonly bool active;
        private readonly bool boost;
        private readonly ICollection<BLBaseGUID> ids;

        /// <summary>
        /// Initializes a new instance of the <see cref="BLSetPokerTableGroupStatusArgs"/> class.
        /// </summary>
        /// <param name="active">If true the table is enabled. If false the table is disabled.</param>
        /// <param name="boost">If true means that the table perform boost poker action.</param>
        /// <param name="ids">Poker table group ids.</param>
        public BLSetPokerTableGroupStatusArgs(bool active, bool boost, ICollection<BLBaseGUID> ids)
        {
            this.active = active;
            this.boost = boost;
            // The collection is kept by reference, so later changes to it appear in the transport.
            this.ids = ids;
        }

        /// <summary>
        /// Creates a transport object which represents business logic object.
        /// </summary>
        public TSetPokerTableGroupStatusArgs CreateTransport()
        {
            // Ids are converted to the transport GUID array only when the transport is created.
            return new TSetPokerTableGroupStatusArgs
            {
                active = active,
                boost = boost,
                ids = TLConverter.PrepareGUIDArray(ids)
            };
        }
    }
}
