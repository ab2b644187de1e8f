/*
 * Holds the games-in-list highlighting section as rows, one per tag text and type, each carrying
 * both desktop and mobile formatting. It is built either empty or from a transport, whose three
 * per-type arrays hold separate entries per client type. Those entries are merged into rows by
 * matching each entry's client GUID against the desktop and mobile types. CreateTransport reverses
 * this by splitting the rows back into per-client entries for each tag type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting {
    internal class BLGameClientGamesInListHighlighting : BLGameClientAppearanceSection, ITransportable<TGameClientGamesInListHighlighting> {
        readonly BLGameClientAppearanceTypes   clientAppearanceTypes;
        readonly List<ClientsTagAppearanceRow> tags;

        /// <summary>
        /// Starts with no rows and does not pass anything to the base section, unlike the transport
        /// constructor.
        /// </summary>
        public BLGameClientGamesInListHighlighting(BLGameClientAppearanceTypes clientTypes) {
            clientAppearanceTypes = clientTypes;
            tags                  = new List<ClientsTagAppearanceRow>();
        }

        public BLGameClientGamesInListHighlighting(TGameClientGamesInListHighlighting transport,
                                                   BLGameClientAppearanceTypes      clientTypes,
                                                   IServer                          server)
            : base(transport) {
            clientAppearanceTypes = clientTypes;

            tags = new List<ClientsTagAppearanceRow>();
            // Rows are appended in type order, custom tags, then table attributes, then tournament
            // attributes, and this is the order that Tags and GetDesktopTags return.
            GetTags(transport.customTags,          TagType.CustomTag,          server);
            GetTags(transport.tableAttributes,     TagType.TableAttribute,     server);
            GetTags(transport.tournamentAttributes, TagType.TournamentAttribute, server);
        }

        public IReadOnlyList<ClientsTagAppearanceRow> Tags => tags.AsReadOnly();

        /// <summary>
        /// Replaces every row. The elements are copied into the class's own list, so later changes
        /// to the caller's list do not reach it.
        /// </summary>
        public void SetTags(IReadOnlyList<ClientsTagAppearanceRow> tags) {
            this.tags.Clear();
            this.tags.AddRange(tags);
        }

        public TGameClientGamesInListHighlighting CreateTransport() {
            TGameClientGamesInListHighlighting transport = new TGameClientGamesInListHighlighting {
                customTags          = PrepareTags(TagType.CustomTag),
                tableAttributes     = PrepareTags(TagType.TableAttribute),
                tournamentAttributes = PrepareTags(TagType.TournamentAttribute)
            };

            InitTransport(transport);

            return transport;
        }

        /// <summary>
        /// A null array adds no rows. Entries are grouped by tag text, so "VIP" sent once for
        /// desktop and once for mobile becomes one row with both formattings set.
        /// </summary>
        void GetTags(TTagAppearanceWithIcon[] transport, TagType type, IServer server) {
            if (transport == null) {
                return;
            }

            foreach (IGrouping<string, TTagAppearanceWithIcon> group in transport.GroupBy(group => group.tag)) {
                ClientsTagAppearanceRow tag = new ClientsTagAppearanceRow(type) {
                    Tag = group.Key
                };

                foreach (TTagAppearanceWithIcon style in group) {
                    BLBaseGUID clientType = TLConverterBase.GetBaseGUID(style.clientType);

                    // The two checks are separate rather than if/else. An entry whose GUID matches
                    // neither client type is ignored, but its row is still added.
                    if (Equals(clientType, clientAppearanceTypes.DesktopClient)) {
                        tag.SetDesktopFormatting(style, server);
                    }

                    if (Equals(clientType, clientAppearanceTypes.MobileClient)) {
                        tag.SetMobileFormatting(style, server);
                    }
                }

                tags.Add(tag);
            }
        }

        /// <summary>
        /// Yields one desktop appearance per row across all three tag types, in list order.
        /// </summary>
        public List<BLTagAppearanceWithIcon> GetDesktopTags()
            => tags.Select(tag => tag.GetDesktopTagAppearance()).ToList();

        /// <summary>
        /// Each row matching the type may produce several transport entries, which SelectMany
        /// flattens into a single array.
        /// </summary>
        TTagAppearanceWithIcon[] PrepareTags(TagType type)
            => tags.Where(tag => tag.Type == type).SelectMany(tag => tag.PrepareTags(clientAppearanceTypes)).ToArray();
    }
}
