using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game
{
    /// <summary>
    /// Game speed of an Open Face Chinese poker windfall: the first and next street timeouts and the
    /// fantasy timeout beside the time banks. The fantasy timeout can be edited only while a fantasy
    /// type is chosen (the game parameters set IsEnabledFantasyTimeout).
    /// </summary>
    internal class WindafallGameSpeedChineseViewModel : GameSpeedWindfallViewModel
    {
        private int firstStreetTimeoutInSeconds;
        private int nextStreetTimeoutInSeconds;
        private int fantasyTimeoutInSeconds;
        private bool isEnabledFantasyTimeout;

        /// <summary>
        /// The time for the first street, in seconds.
        /// </summary>
        public int FirstStreetTimeoutInSeconds
        {
            get => firstStreetTimeoutInSeconds;
            set => SetPropertyValue(ref firstStreetTimeoutInSeconds, value);
        }

        /// <summary>
        /// The time for each next street, in seconds.
        /// </summary>
        public int NextStreetTimeoutInSeconds
        {
            get => nextStreetTimeoutInSeconds;
            set => SetPropertyValue(ref nextStreetTimeoutInSeconds, value);
        }

        /// <summary>
        /// The time for a fantasy hand, in seconds.
        /// </summary>
        public int FantasyTimeoutInSeconds
        {
            get => fantasyTimeoutInSeconds;
            set => SetPropertyValue(ref fantasyTimeoutInSeconds, value);
        }

        /// <summary>
        /// Whether the fantasy timeout can be edited.
        /// </summary>
        public bool IsEnabledFantasyTimeout
        {
            get => isEnabledFantasyTimeout;
            set => SetPropertyValue(ref isEnabledFantasyTimeout, value);
        }

        /// <inheritdoc />
        public override void SetSettings(PokerWindfallSetting windfallSetting)
        {
            base.SetSettings(windfallSetting);
            FirstStreetTimeoutInSeconds = (int)windfallSetting.FirstStreetTimeout.TotalSeconds;
            NextStreetTimeoutInSeconds = (int)windfallSetting.NextStreetTimeout.TotalSeconds;
            FantasyTimeoutInSeconds = (int)windfallSetting.FantasyTimeout.TotalSeconds;
        }

        /// <inheritdoc />
        public override void SetDefault()
        {
            base.SetDefault();
            FirstStreetTimeoutInSeconds = 30;
            NextStreetTimeoutInSeconds = 15;
            FantasyTimeoutInSeconds = 60;
        }

        /// <inheritdoc />
        public override void Save(PokerWindfallSetting windfallSetting)
        {
            base.Save(windfallSetting);
            windfallSetting.FirstStreetTimeout = TimeSpan.FromSeconds(FirstStreetTimeoutInSeconds);
            windfallSetting.NextStreetTimeout = TimeSpan.FromSeconds(NextStreetTimeoutInSeconds);
            windfallSetting.FantasyTimeout = TimeSpan.FromSeconds(FantasyTimeoutInSeconds);
        }
    }
}
