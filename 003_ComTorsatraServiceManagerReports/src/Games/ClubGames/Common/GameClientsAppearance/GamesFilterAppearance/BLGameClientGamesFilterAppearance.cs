/*
 * Holds the filter's tag icons as one flat list, each entry marked with its TagType. The list is
 * filled from three transport arrays and split back into them by type when sending. SetTags lets
 * the editor replace the whole list. Icons are decoded through FileStorageItemTransportConverter
 * on load and packed with IconTransport on send. Every outgoing entry carries the desktop client
 * type from clientAppearanceTypes, and the base InitTransport fills the section's shared fields.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance
{
    /// <summary>
    /// The icons of the tags in the clients' games filter, custom tags first, then table and
    /// tournament attributes. The filter has one look for all clients; it is sent as the desktop
    /// client's.
    /// </summary>
    internal class BLGameClientGamesFilterAppearance : BLGameClientAppearanceSection, ITransportable<TGameClientGamesFilterAppearance>
    {
        private readonly BLGameClientAppearanceTypes clientAppearanceTypes;
        private readonly List<BLTagAppearanceWithIcon> tags = new List<BLTagAppearanceWithIcon>();

        public BLGameClientGamesFilterAppearance(TGameClientGamesFilterAppearance transport, BLGameClientAppearanceTypes clientTypes, IServer server)
            : base(transport)
        {
            clientAppearanceTypes = clientTypes;
            // Within each type, tags keep the order of their first appearance in the transport.
            GetTags(transport.customTags, TagType.CustomTag, server);
            GetTags(transport.tableAttributes, TagType.TableAttribute, server);
            GetTags(transport.tournamentAttributes, TagType.TournamentAttribute, server);
        }

        public IReadOnlyList<BLTagAppearanceWithIcon> Tags => tags.AsReadOnly();

        public void SetTags(IReadOnlyList<BLTagAppearanceWithIcon> tags)
        {
            // The given entries are copied into this list rather than kept by reference.
            this.tags.Clear();
            this.tags.AddRange(tags);
        }

        public TGameClientGamesFilterAppearance CreateTransport()
        {
            var transport = new TGameClientGamesFilterAppearance
            {
                customTags = PrepareTags(TagType.CustomTag),
                tableAttributes = PrepareTags(TagType.TableAttribute),
                tournamentAttributes = PrepareTags(TagType.TournamentAttribute)
            };
            InitTransport(transport);
            return transport;
        }

        /// <summary>
        /// A null array means no tags of the type; a tag sent twice keeps its first entry.
        /// </summary>
        private void GetTags(TTagAppearanceWithIcon[] transport, TagType type, IServer server)
        {
            // For tags [x, y, x], two entries come out: x with the icon of its first item, then y.
            foreach (var group in (transport ?? new TTagAppearanceWithIcon[0]).GroupBy(item => item.tag))
            {
                tags.Add(new BLTagAppearanceWithIcon(type) { Tag = group.Key, IconData = FileStorageItemTransportConverter.Create(group.First().icon, server).Bytes });
            }
        }

        private TTagAppearanceWithIcon[] PrepareTags(TagType type)
        {
            // Filtering by type keeps the list order, so tags go out in the order the editor last
            // set.
            return tags.Where(tag => tag.Type == type)
                .Select(tag => new TTagAppearanceWithIcon { tag = tag.Tag, clientType = clientAppearanceTypes.DesktopClient.PrepareGuid(), icon = IconTransport.Prepare(tag.IconData) })
                .ToArray();
        }
    }
}
