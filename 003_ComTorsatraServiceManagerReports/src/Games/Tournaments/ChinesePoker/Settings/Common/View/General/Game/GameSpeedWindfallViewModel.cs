using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game
{
    /// <summary>
    /// Game speed of a windfall setting: the time bank a player starts with and the time added to
    /// it; each game kind adds its own action timeouts. Values are edited in seconds.
    /// </summary>
    internal abstract class GameSpeedWindfallViewModel : BaseValidateViewModel
    {
        private int initialTimeBankInSeconds;
        private int additionalTimeBankInSeconds;

        /// <summary>
        /// The time bank a player starts with, in seconds.
        /// </summary>
        public int InitialTimeBankInSeconds
        {
            get => initialTimeBankInSeconds;
            set => SetPropertyValue(ref initialTimeBankInSeconds, value);
        }

        /// <summary>
        /// The time added to a player's time bank, in seconds.
        /// </summary>
        public int AdditionalTimeBankInSeconds
        {
            get => additionalTimeBankInSeconds;
            set => SetPropertyValue(ref additionalTimeBankInSeconds, value);
        }

        /// <summary>
        /// Loads the game speed of the setting.
        /// </summary>
        public virtual void SetSettings(PokerWindfallSetting windfallSetting)
        {
            InitialTimeBankInSeconds = (int)windfallSetting.InitialTimeBank.TotalSeconds;
            AdditionalTimeBankInSeconds = (int)windfallSetting.AdditionalTimeBank.TotalSeconds;
        }

        /// <summary>
        /// The game speed of a new setting.
        /// </summary>
        public virtual void SetDefault()
        {
            InitialTimeBankInSeconds = 30;
            AdditionalTimeBankInSeconds = 5;
        }

        /// <summary>
        /// Writes the game speed into the setting.
        /// </summary>
        public virtual void Save(PokerWindfallSetting windfallSetting)
        {
            windfallSetting.InitialTimeBank = TimeSpan.FromSeconds(InitialTimeBankInSeconds);
            windfallSetting.AdditionalTimeBank = TimeSpan.FromSeconds(AdditionalTimeBankInSeconds);
        }
    }
}
