using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// The appearance with the tags its sections' menus offer, by type.
    /// </summary>
    internal class GameClientsAppearanceData
    {
        public GameClientsAppearanceData(BLGameClientsAppearance appearance, IReadOnlyDictionary<TagType, IReadOnlyList<string>> predefinedTags)
        {
            Appearance = appearance;
            PredefinedTags = predefinedTags;
        }

        public BLGameClientsAppearance Appearance { get; }

        public IReadOnlyDictionary<TagType, IReadOnlyList<string>> PredefinedTags { get; }
    }

    /// <summary>
    /// Loads and saves the game clients' appearance for its editor.
    /// </summary>
    internal class GameClientsAppearanceService
    {
        private readonly GameClientsAppearanceRepository repository;
        private readonly UsedTagsRepository usedTagsRepository;

        public GameClientsAppearanceService(GameClientsAppearanceRepository repository, UsedTagsRepository usedTagsRepository)
        {
            this.repository = repository;
            this.usedTagsRepository = usedTagsRepository;
        }

        /// <summary>
        /// The appearance, and as the tags to add: the custom tags in use and the attributes the
        /// clients know, each sorted. Empty when the appearance does not load.
        /// </summary>
        public async Task<CallResult<GameClientsAppearanceData>> Load()
        {
            var appearance = await repository.GetGameClientsAppearance();
            if (!appearance.IsLoaded)
            {
                return CallResult<GameClientsAppearanceData>.Empty;
            }

            var usedTags = await usedTagsRepository.GetUsedTags();
            var predefinedTags = new Dictionary<TagType, IReadOnlyList<string>>
            {
                [TagType.CustomTag] = (usedTags.IsLoaded ? usedTags.Value : new string[0]).OrderBy(tag => tag).ToList(),
                [TagType.TableAttribute] = appearance.Value.TableAttributes.OrderBy(tag => tag).ToList(),
                [TagType.TournamentAttribute] = appearance.Value.TournamentAttributes.OrderBy(tag => tag).ToList()
            };
            return new CallResult<GameClientsAppearanceData>(new GameClientsAppearanceData(appearance.Value, predefinedTags));
        }

        public Task<AsyncCallEventArgs> Save(BLGameClientsAppearance appearance)
        {
            return repository.SetGameClientsAppearance(appearance);
        }
    }
}
