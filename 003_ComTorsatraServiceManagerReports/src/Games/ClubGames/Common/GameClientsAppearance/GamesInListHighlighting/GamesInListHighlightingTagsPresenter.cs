/*
 * Maps tag appearance rows, whose colours are stored as HTML colour strings, to view models that
 * hold System.Drawing colours, and maps them back. The generic base presenter, built from the tag
 * menu and the predefined tags per type, calls these overrides. Convert parses each of the four
 * colour strings with ColorTranslator.FromHtml, and ConvertBack writes them out again with
 * ColorTranslator.ToHtml. Weights, icon data, tag text and type are copied across unchanged.
 */
using System.Collections.Generic;
using System.Drawing;

using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.GamesInListHighlighting
{
    class GamesInListHighlightingTagsPresenter : GameClientsTagsPresenter<
        ClientsTagAppearanceRowViewModel,
        ClientsTagAppearanceRow>
    {
        public GamesInListHighlightingTagsPresenter(
            IGamesClientsTagsMenu menu,
            IReadOnlyDictionary<TagType, IReadOnlyList<string>> predefinedTags)
            : base(menu, predefinedTags)
        { }

        /// <summary>
        /// Parses each stored colour string separately, so one string that is not a valid HTML
        /// colour makes the whole conversion throw.
        /// </summary>
        protected override ClientsTagAppearanceRowViewModel Convert(ClientsTagAppearanceRow tagAppearance)
        {
            return new ClientsTagAppearanceRowViewModel
            {
                Type = tagAppearance.Type,
                Tag = tagAppearance.Tag,
                DesktopColor = ColorTranslator.FromHtml(tagAppearance.DesktopColor),
                DesktopWeight = tagAppearance.DesktopWeight,
                DesktopBackgroundColor = ColorTranslator.FromHtml(tagAppearance.DesktopBackgroundColor),
                MobileColor = ColorTranslator.FromHtml(tagAppearance.MobileColor),
                DesktopIconData = tagAppearance.DesktopIconData,
                MobileWeight = tagAppearance.MobileWeight,
                MobileBackgroundColor = ColorTranslator.FromHtml(tagAppearance.MobileBackgroundColor),
                MobileIconData = tagAppearance.MobileIconData
            };
        }

        /// <summary>
        /// ToHtml writes a named known colour by its name and any other colour as "#RRGGBB",
        /// dropping alpha, so a translucent colour chosen in the view is saved as opaque.
        /// </summary>
        protected override ClientsTagAppearanceRow ConvertBack(ClientsTagAppearanceRowViewModel viewModel)
        {
            // The type is passed to the row's constructor rather than set in the initializer; only
            // the other fields are copied afterwards.
            return new ClientsTagAppearanceRow(viewModel.Type)
            {
                Tag = viewModel.Tag,
                DesktopColor = ColorTranslator.ToHtml(viewModel.DesktopColor),
                DesktopWeight = viewModel.DesktopWeight,
                DesktopBackgroundColor = ColorTranslator.ToHtml(viewModel.DesktopBackgroundColor),
                MobileColor = ColorTranslator.ToHtml(viewModel.MobileColor),
                DesktopIconData = viewModel.DesktopIconData,
                MobileWeight = viewModel.MobileWeight,
                MobileBackgroundColor = ColorTranslator.ToHtml(viewModel.MobileBackgroundColor),
                MobileIconData = viewModel.MobileIconData
            };
        }

        /// <summary>
        /// Builds a view model for a newly added tag with only its type and text set; colours,
        /// weights and icons keep the view model's own defaults.
        /// </summary>
        protected override ClientsTagAppearanceRowViewModel CreateTag(TagType type, string tag)
        {
            return new ClientsTagAppearanceRowViewModel
            {
                Type = type,
                Tag = tag
            };
        }
    }
}
