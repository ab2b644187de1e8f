using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game
{
    /// <summary>
    /// Game speed of a poker windfall: the action timeout beside the time banks.
    /// </summary>
    internal class WindafallGameSpeedPokerViewModel : GameSpeedWindfallViewModel
    {
        private int actionTimeoutInSeconds;

        /// <summary>
        /// The time a player has for an action, in seconds.
        /// </summary>
        public int ActionTimeoutInSeconds
        {
            get => actionTimeoutInSeconds;
            set => SetPropertyValue(ref actionTimeoutInSeconds, value);
        }

        /// <inheritdoc />
        public override void SetSettings(PokerWindfallSetting windfallSetting)
        {
            base.SetSettings(windfallSetting);
            ActionTimeoutInSeconds = (int)windfallSetting.ActionTimeout.TotalSeconds;
        }

        /// <inheritdoc />
        public override void SetDefault()
        {
            base.SetDefault();
            ActionTimeoutInSeconds = 15;
        }

        /// <inheritdoc />
        public override void Save(PokerWindfallSetting windfallSetting)
        {
            base.Save(windfallSetting);
            windfallSetting.ActionTimeout = TimeSpan.FromSeconds(ActionTimeoutInSeconds);
        }
    }
}
