/*
 * General section of a poker table group editor, holding multi-language names and tags. The
 * constructor builds name entries for the given languages with the default language. Tags are
 * shown only when the feature manager reports the tags feature as enabled. SetPreset fills the tag
 * choices once the preset tag list is loaded, SetSettings fills names and selected tags from a
 * setting, and Save writes the selected tags back.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Tokens;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.General;

internal class GeneralViewModel : BasePokerTableGroupViewModel
{
    private bool tagsVisible;

    public GeneralViewModel(IReadOnlyList<Language> languages, LanguageCode defaultLanguageCode, TableGroupFeatureManagerService featureManagerService)
    {
        Names = new MultiLanguageTextViewModel();
        Names.AddLocalizedContent(languages, defaultLanguageCode);
        TokenViewModel = new TokenViewModel();
        TagsVisible = featureManagerService.TagsFeatureEnabled;
    }

    public MultiLanguageTextViewModel Names { get; }

    public TokenViewModel TokenViewModel { get; }

    public bool TagsVisible { get => tagsVisible; set => SetPropertyValue(ref tagsVisible, value); }

    public override void SetPreset(PokerTableGroupPresets presets)
    {
        var tags = presets.Tags;
        // If the preset tags are not loaded, the list of available tags is left as it was.
        if (tags.IsLoaded)
            LoadUsedTags(tags.Value);
    }

    public override void SetDefault() { }

    public override void SetSettings(PokerTableGroupSetting pokerTableGroupSetting)
    {
        if (pokerTableGroupSetting.Names != null)
            Names.SetContent(pokerTableGroupSetting.Names);
        // When tags are hidden, the setting's tags are not copied into the selection.
        if (TagsVisible)
            TokenViewModel.SelectedTags = pokerTableGroupSetting.Tags.ToList();
    }

    public override void SetViewMode()
    {
        IsReadOnly = true;
        TokenViewModel.IsReadOnly = true;
    }

    public override void Save(PokerTableGroupSetting pokerTableGroupSetting)
    {
        // A null selection is saved as an empty tag list.
        var selectedTags = TokenViewModel.SelectedTags ?? [];
        pokerTableGroupSetting.SetTags(selectedTags);
    }

    private void LoadUsedTags(IReadOnlyList<string> tags)
    {
        TokenViewModel.SetTags(tags);
    }
}
