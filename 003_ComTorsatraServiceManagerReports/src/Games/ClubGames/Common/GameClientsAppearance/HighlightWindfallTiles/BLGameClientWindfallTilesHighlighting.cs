/*
 * Holds the tile-image highlighting rows of a game client appearance section, one row per tag,
 * each with separate desktop and mobile icon bytes. It is built either empty or from a transport
 * object, where entries are grouped by tag and sorted into desktop or mobile slots by comparing
 * their client type GUID with the two configured types. SetTags replaces the whole list from the
 * editor. CreateTransport turns the rows back into a flat transport array.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.HighlightWindfallTiles
{
    class BLGameClientWindfallTilesHighlighting : BLGameClientAppearanceSection,
        ITransportable<TGameClientTileImagesHighlighting>
    {
        private readonly List<TileImagesRow> tags;
        private readonly BLGameClientAppearanceTypes clientAppearanceTypes;
        public BLGameClientWindfallTilesHighlighting(BLGameClientAppearanceTypes clientTypes)
        {
            clientAppearanceTypes = clientTypes;
            tags = new List<TileImagesRow>();
        }

        /// <summary>
        /// clientAppearanceTypes and tags must be assigned before GetTags runs, because GetTags
        /// reads the first and adds to the second.
        /// </summary>
        public BLGameClientWindfallTilesHighlighting(
            TGameClientTileImagesHighlighting transport,
            BLGameClientAppearanceTypes clientTypes,
            IServer server)
            : base(transport)
        {
            clientAppearanceTypes = clientTypes;
            tags = new List<TileImagesRow>();
            GetTags(transport.tags, server);
        }

        /// <summary>
        /// AsReadOnly returns a wrapper over the live list, so later SetTags calls show through any
        /// wrapper already handed out.
        /// </summary>
        public IReadOnlyList<TileImagesRow> Tags => tags.AsReadOnly();

        public void SetTags(IReadOnlyList<TileImagesRow> tags)
        {
            this.tags.Clear();
            this.tags.AddRange(tags);
        }

        /// <summary>
        /// A null array leaves the list empty. For entries (A, desktop), (A, mobile) and (B,
        /// desktop), this yields two rows: A with both icons and B with the desktop icon only.
        /// </summary>
        private void GetTags(TTileImageAppearance[] transport, IServer server)
        {
            if (transport == null)
            {
                return;
            }

            foreach (var group in transport.GroupBy(group => group.tag))
            {
                var tag = new TileImagesRow(group.Key);
                foreach (var item in group)
                {
                    // Entries whose client type matches neither GUID are skipped. A second entry
                    // for the same client and tag overwrites the earlier icon bytes.
                    var clientType = TLConverterBase.GetBaseGUID(item.clientType);
                    if (clientType.Equals(clientAppearanceTypes.DesktopClient))
                    {
                        tag.DesktopIconData = FileStorageItemTransportConverter.Create(item.image, server).Bytes;
                    }
                    else if (clientType.Equals(clientAppearanceTypes.MobileClient))
                    {
                        tag.MobileIconData = FileStorageItemTransportConverter.Create(item.image, server).Bytes;
                    }
                }

                tags.Add(tag);
            }
        }

        public TGameClientTileImagesHighlighting CreateTransport()
        {
            var transport = new TGameClientTileImagesHighlighting
            {
                tags = this.tags.SelectMany(tags => tags.PrepareTags(clientAppearanceTypes)).ToArray()
            };
            // Fills the section fields held by the base class on top of the tag array.
            InitTransport(transport);
            return transport;
        }

    }
}
