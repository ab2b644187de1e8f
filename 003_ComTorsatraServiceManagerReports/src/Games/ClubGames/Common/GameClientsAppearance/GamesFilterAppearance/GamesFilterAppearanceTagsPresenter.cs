/*
 * Presents the games-filter tag appearances, each tag with an icon, on top of the shared tags
 * presenter. It converts between business-logic tag objects and view models, creates new tags and
 * copies tags over from the games-list highlighting settings. The base class is given the menu and
 * the predefined tags; this class keeps only the games list control, which is saved before any
 * copy.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesFilterAppearance {
    internal class GamesFilterAppearanceTagsPresenter : GameClientsTagsPresenter<TagAppearanceWithIconViewModel, BLTagAppearanceWithIcon> {
        readonly IAppearanceControl gamesListControl;

        public GamesFilterAppearanceTagsPresenter(IGamesClientsTagsMenu menu, IAppearanceControl gamesListControl,
                                                  IReadOnlyDictionary<TagType, IReadOnlyList<string>> predefinedTags)
            : base(menu, predefinedTags) {
            this.gamesListControl = gamesListControl;
        }

        /// <summary>
        /// Copies Type, Tag and IconData field by field, so the view model holds no reference to
        /// the business object.
        /// </summary>
        protected override TagAppearanceWithIconViewModel Convert(BLTagAppearanceWithIcon tagAppearance)
            => new TagAppearanceWithIconViewModel {
                Type     = tagAppearance.Type,
                Tag      = tagAppearance.Tag,
                IconData = tagAppearance.IconData
            };

        /// <summary>
        /// Type goes through the constructor and the other two fields through initialisers, which
        /// gives back what Convert produced.
        /// </summary>
        protected override BLTagAppearanceWithIcon ConvertBack(TagAppearanceWithIconViewModel viewModel)
            => new BLTagAppearanceWithIcon(viewModel.Type) {
                Tag      = viewModel.Tag,
                IconData = viewModel.IconData
            };

        /// <summary>
        /// A tag created from the menu has a type and text only; IconData stays unset until the
        /// user picks an icon.
        /// </summary>
        protected override TagAppearanceWithIconViewModel CreateTag(TagType type, String tag)
            => new TagAppearanceWithIconViewModel {
                Type = type,
                Tag  = tag
            };

        /// <summary>
        /// The control is saved first, and only then is the source chosen: when highlighting is
        /// off, the default settings' desktop tags are copied instead.
        /// </summary>
        public void CopyFromGamesInListHighlighting(BLGameClientGamesInListHighlighting gamesListSettings, BLGameClientGamesInListHighlighting defaultGamesListSettings) {
            gamesListControl.Save();
            CopyTags(gamesListSettings.Enabled ? gamesListSettings.GetDesktopTags() : defaultGamesListSettings.GetDesktopTags());
        }
    }
}
