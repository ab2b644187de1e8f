using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Tokens;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags.View
{
    /// <summary>
    /// Edits the tags of several table settings at once: the tags all of them have are shown picked;
    /// saving adds the tags picked since to each of them and removes those unpicked, so the tags only
    /// some of them have stay as they are.
    /// </summary>
    internal class EditTableSettingsTagsViewModel : AsyncSaveViewModel
    {
        private readonly UsedTagsRepository usedTagsRepository;
        private readonly PokerTableGroupRepository tableGroupRepository;
        private IReadOnlyList<PokerBoostPoolsReport> tableSettings = new PokerBoostPoolsReport[0];
        private IReadOnlyList<string> commonTags = new string[0];
        private string newTag;

        public EditTableSettingsTagsViewModel(UsedTagsRepository usedTagsRepository, SessionContext sessionContext)
        {
            this.usedTagsRepository = usedTagsRepository;
            tableGroupRepository = new PokerTableGroupRepository(sessionContext.Server);
            TokenViewModel = new TokenViewModel();
            AddTagCommand = new DelegateCommand(AddTag);
        }

        /// <summary>
        /// Raised with the server's answer to a save.
        /// </summary>
        public event Action<AsyncCallEventArgs> TagsSaved;

        public TokenViewModel TokenViewModel { get; }

        /// <summary>
        /// A tag not used so far, to add to the choice.
        /// </summary>
        public string NewTag
        {
            get => newTag;
            set => SetPropertyValue(ref newTag, value);
        }

        public ICommand AddTagCommand { get; }

        /// <summary>
        /// Offers the tags in use and those of the settings, the tags all settings have picked.
        /// </summary>
        public async Task Init(IReadOnlyList<PokerBoostPoolsReport> tableSettings)
        {
            this.tableSettings = tableSettings;
            var tagsOfSettings = tableSettings.Select(setting => setting.TagList).ToList();
            commonTags = tagsOfSettings.Count == 0
                ? new string[0]
                : tagsOfSettings.Aggregate((common, tags) => common.Intersect(tags).ToList()).ToList();
            IsLoading = true;
            try
            {
                var usedTags = await usedTagsRepository.GetUsedTags();
                var offered = (usedTags.IsLoaded ? usedTags.Value : new string[0]).Concat(tagsOfSettings.SelectMany(tags => tags));
                TokenViewModel.SetTags(offered.Distinct().OrderBy(tag => tag).ToList());
                TokenViewModel.SelectedTags = commonTags.ToList();
            }
            catch (Exception exception)
            {
                MessageHelper.ProcessError(exception);
            }
            finally
            {
                IsLoading = false;
            }
        }

        protected override async Task Save()
        {
            var selected = TokenViewModel.SelectedTags ?? new List<string>();
            var result = await tableGroupRepository.ChangeTags(tableSettings.Select(setting => setting.Guid),
                selected.Except(commonTags), commonTags.Except(selected));
            TagsSaved?.Invoke(result);
            OnSave(result.IsLoaded);
        }

        /// <summary>
        /// Offers and picks the new tag; an empty or offered one is only picked.
        /// </summary>
        private void AddTag()
        {
            var tag = NewTag?.Trim();
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }

            if (!TokenViewModel.Tags.Contains(tag))
            {
                TokenViewModel.Tags.Add(tag);
            }

            var selected = (TokenViewModel.SelectedTags ?? new List<string>()).ToList();
            if (!selected.Contains(tag))
            {
                selected.Add(tag);
            }

            TokenViewModel.SelectedTags = selected;
            NewTag = null;
        }
    }
}
