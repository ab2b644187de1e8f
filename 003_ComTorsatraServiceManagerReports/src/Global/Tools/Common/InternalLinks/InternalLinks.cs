using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks
{
    /// <summary>
    /// The kinds of link a message may lead to inside the client.
    /// </summary>
    public enum InternalLinkType
    {
        Url,

        Game,

        Cashier
    }

    /// <summary>
    /// A link of a message: its kind and target (an address, a game name; none for the cashier).
    /// </summary>
    public class InternalLink
    {
        public InternalLink(InternalLinkType type, string target)
        {
            Type = type;
            Target = target;
        }

        public InternalLinkType Type { get; }

        public string Target { get; }
    }

    /// <summary>
    /// Maps the link kinds to the server's ids of them.
    /// </summary>
    public class InternalLinkTypeConverter : GuidEnumConverter<InternalLinkType>
    {
        public InternalLinkTypeConverter(BLMessageInternalLinkTypes ids)
            : base(new Dictionary<InternalLinkType, BLBaseGUID>
            {
                [InternalLinkType.Url] = ids.Url,
                [InternalLinkType.Game] = ids.Game,
                [InternalLinkType.Cashier] = ids.Cashier
            })
        {
        }

        /// <summary>
        /// The link of the transport; null for none.
        /// </summary>
        public InternalLink Create(TInternalLink transport)
        {
            return transport?.type == null ? null : new InternalLink(CreateEnum(transport.type), transport.target);
        }

        public TInternalLink ConvertToTransport(InternalLink link)
        {
            return link == null ? null : new TInternalLink { type = TLConverter.PrepareGuid(CreateId(link.Type)), target = link.Target };
        }
    }

    /// <summary>
    /// What the links of a message may lead to: the games by name.
    /// </summary>
    public class InternalLinksData
    {
        public InternalLinksData(IReadOnlyList<string> games)
        {
            Games = games;
        }

        public IReadOnlyList<string> Games { get; }
    }
}
