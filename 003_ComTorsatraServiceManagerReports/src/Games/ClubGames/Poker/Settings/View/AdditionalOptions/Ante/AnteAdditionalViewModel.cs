using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Ante
{
    /// <summary>
    /// The ante option: the ante, and for a mixed game whether it is taken in all its games. The game
    /// (or a button blind) may require it.
    /// </summary>
    internal class AnteAdditionalViewModel : BasePokerTableGroupOptionViewModel
    {
        private decimal ante;
        private bool anteForAllMixedGames;
        private bool isMixedGame;

        public AnteAdditionalViewModel(IMessenger messenger)
            : base(messenger, PokerTableGroupOptionType.Ante)
        {
            messenger.Register<AnteOptionRequiredMessage>(this, OnAnteRequired);
        }

        public decimal Ante
        {
            get => ante;
            set => SetPropertyValue(ref ante, value);
        }

        public bool AnteForAllMixedGames
        {
            get => anteForAllMixedGames;
            set => SetPropertyValue(ref anteForAllMixedGames, value);
        }

        /// <summary>
        /// Only a mixed game offers the ante for all its games.
        /// </summary>
        public bool IsMixedGame
        {
            get => isMixedGame;
            private set => SetPropertyValue(ref isMixedGame, value);
        }

        private void OnAnteRequired(AnteOptionRequiredMessage message)
        {
            IsMixedGame = message.IsMixedGame;
            EnableRequiredOption(message.IsAnteRequired);
            Validate(nameof(Ante));
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Ante) && OptionChecked && Ante <= 0)
            {
                yield return new ValidationError("Ante required");
            }
        }
    }
}
