using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem.View
{
    /// <summary>
    /// Choice of one game by its name among the games of a selector; a new game list keeps the
    /// chosen game when it is still in it and clears the choice otherwise.
    /// </summary>
    public class GameTypeSingleSelectViewModel : BaseViewModel
    {
        private string selectedKey;

        /// <summary>
        /// Raised with the game name when another game is chosen (not when the choice is cleared).
        /// </summary>
        public event Action<string> SelectedItemChanged;

        /// <summary>
        /// The game names with their captions.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> Items { get; } = new ObservableCollection<KeyValuePair<string, string>>();

        /// <summary>
        /// The name of the chosen game; null for none.
        /// </summary>
        public string SelectedKey
        {
            get => selectedKey;
            set
            {
                if (SetPropertyValue(ref selectedKey, value) && value != null)
                {
                    SelectedItemChanged?.Invoke(value);
                }
            }
        }

        public void SetGames(GamesSingleSelector selector)
        {
            var keep = selector.Contains(SelectedKey);
            Items.Clear();
            foreach (var game in selector.Games)
            {
                Items.Add(game);
            }

            if (!keep)
            {
                SelectedKey = null;
            }
        }
    }
}
