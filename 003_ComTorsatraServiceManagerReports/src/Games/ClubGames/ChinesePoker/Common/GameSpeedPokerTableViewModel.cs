using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.ChinesePoker.Common
{
    /// <summary>
    /// The game speed of a table group: the time bank a player starts with and the time added to it,
    /// in seconds, plus the timeouts of the game family (the subclasses).
    /// </summary>
    internal abstract class GameSpeedPokerTableViewModel : BaseValidateViewModel
    {
        private decimal timeBankInSeconds;
        private decimal additionalTimeBankInSeconds;

        public decimal TimeBankInSeconds
        {
            get => timeBankInSeconds;
            set => SetPropertyValue(ref timeBankInSeconds, value);
        }

        public decimal AdditionalTimeBankInSeconds
        {
            get => additionalTimeBankInSeconds;
            set => SetPropertyValue(ref additionalTimeBankInSeconds, value);
        }

        public virtual void SetSettings(PokerTableGroupSetting setting)
        {
            TimeBankInSeconds = (decimal)setting.InitialTimeBank.TotalSeconds;
            AdditionalTimeBankInSeconds = (decimal)setting.AdditionalTimeBank.TotalSeconds;
        }

        public abstract void SetDefault();

        public virtual void Save(PokerTableGroupSetting setting)
        {
            setting.InitialTimeBank = TimeSpan.FromSeconds((double)TimeBankInSeconds);
            setting.AdditionalTimeBank = TimeSpan.FromSeconds((double)AdditionalTimeBankInSeconds);
        }

        /// <summary>
        /// A time may not be negative.
        /// </summary>
        protected IEnumerable<ValidationError> ValidateSeconds(decimal seconds, string caption)
        {
            if (seconds < 0)
            {
                yield return new ValidationError(caption + " can't be negative");
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(TimeBankInSeconds):
                    return ValidateSeconds(TimeBankInSeconds, "Time bank");
                case nameof(AdditionalTimeBankInSeconds):
                    return ValidateSeconds(AdditionalTimeBankInSeconds, "Additional time bank");
                default:
                    return ValidatePropertyOfGame(propertyName);
            }
        }

        protected virtual IEnumerable<ValidationError> ValidatePropertyOfGame(string propertyName)
        {
            yield break;
        }
    }

    /// <summary>
    /// The game speed of a Poker table group: the time to act, and the time banks.
    /// </summary>
    internal class PokerTableGameSpeedViewModel : GameSpeedPokerTableViewModel
    {
        /// <summary>
        /// The timeouts of a new table group (15 s to act, 30 s of time bank, 10 s added).
        /// </summary>
        public static readonly PokerActionTimeouts DefaultTimeouts =
            new PokerActionTimeouts(TimeSpan.FromSeconds(15), TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(10));

        private decimal actionTimeOutInSeconds;

        public decimal ActionTimeOutInSeconds
        {
            get => actionTimeOutInSeconds;
            set => SetPropertyValue(ref actionTimeOutInSeconds, value);
        }

        public override void SetSettings(PokerTableGroupSetting setting)
        {
            base.SetSettings(setting);
            ActionTimeOutInSeconds = (decimal)setting.ActionTimeout.TotalSeconds;
        }

        public override void SetDefault()
        {
            ActionTimeOutInSeconds = (decimal)DefaultTimeouts.ActionTimeout.TotalSeconds;
            TimeBankInSeconds = (decimal)DefaultTimeouts.InitialTimeBank.TotalSeconds;
            AdditionalTimeBankInSeconds = (decimal)DefaultTimeouts.AdditionalTimeBank.TotalSeconds;
        }

        public override void Save(PokerTableGroupSetting setting)
        {
            base.Save(setting);
            setting.ActionTimeout = TimeSpan.FromSeconds((double)ActionTimeOutInSeconds);
        }

        protected override IEnumerable<ValidationError> ValidatePropertyOfGame(string propertyName)
        {
            if (propertyName == nameof(ActionTimeOutInSeconds) && ActionTimeOutInSeconds <= 0)
            {
                yield return new ValidationError("Action timeout must be greater than 0");
            }
        }
    }

    /// <summary>
    /// The game speed of a Chinese poker table group: the time to set the first street and each next
    /// one, the time in fantasy (only while a fantasy is played), and the time banks.
    /// </summary>
    internal class PokerChineseTableGameSpeedViewModel : GameSpeedPokerTableViewModel
    {
        /// <summary>
        /// The timeouts of a new table group (60 s for the first street, 20 s for the next, 90 s in
        /// fantasy, 30 s of time bank, 10 s added).
        /// </summary>
        public static readonly PokerActionTimeouts DefaultTimeouts =
            new PokerActionTimeouts(TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(20), TimeSpan.FromSeconds(90),
                TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(10));

        private decimal firstStreetTimeoutInSeconds;
        private decimal nextStreetTimeoutInSeconds;
        private decimal fantasyTimeoutInSeconds;
        private bool isEnabledFantasyTimeout;

        public decimal FirstStreetTimeoutInSeconds
        {
            get => firstStreetTimeoutInSeconds;
            set => SetPropertyValue(ref firstStreetTimeoutInSeconds, value);
        }

        public decimal NextStreetTimeoutInSeconds
        {
            get => nextStreetTimeoutInSeconds;
            set => SetPropertyValue(ref nextStreetTimeoutInSeconds, value);
        }

        public decimal FantasyTimeoutInSeconds
        {
            get => fantasyTimeoutInSeconds;
            set => SetPropertyValue(ref fantasyTimeoutInSeconds, value);
        }

        /// <summary>
        /// The fantasy timeout counts only when a fantasy kind is chosen.
        /// </summary>
        public bool IsEnabledFantasyTimeout
        {
            get => isEnabledFantasyTimeout;
            set => SetPropertyValue(ref isEnabledFantasyTimeout, value);
        }

        public override void SetSettings(PokerTableGroupSetting setting)
        {
            base.SetSettings(setting);
            FirstStreetTimeoutInSeconds = (decimal)setting.FirstStreetTimeout.TotalSeconds;
            NextStreetTimeoutInSeconds = (decimal)setting.NextStreetTimeout.TotalSeconds;
            FantasyTimeoutInSeconds = (decimal)setting.FantasyTimeout.TotalSeconds;
        }

        public override void SetDefault()
        {
            FirstStreetTimeoutInSeconds = (decimal)DefaultTimeouts.FirstStreetTimeout.TotalSeconds;
            NextStreetTimeoutInSeconds = (decimal)DefaultTimeouts.NextStreetTimeout.TotalSeconds;
            FantasyTimeoutInSeconds = (decimal)DefaultTimeouts.FantasyTimeout.TotalSeconds;
            TimeBankInSeconds = (decimal)DefaultTimeouts.InitialTimeBank.TotalSeconds;
            AdditionalTimeBankInSeconds = (decimal)DefaultTimeouts.AdditionalTimeBank.TotalSeconds;
        }

        /// <summary>
        /// Without a fantasy no fantasy timeout is kept.
        /// </summary>
        public override void Save(PokerTableGroupSetting setting)
        {
            base.Save(setting);
            setting.FirstStreetTimeout = TimeSpan.FromSeconds((double)FirstStreetTimeoutInSeconds);
            setting.NextStreetTimeout = TimeSpan.FromSeconds((double)NextStreetTimeoutInSeconds);
            setting.FantasyTimeout = IsEnabledFantasyTimeout ? TimeSpan.FromSeconds((double)FantasyTimeoutInSeconds) : TimeSpan.Zero;
        }

        protected override IEnumerable<ValidationError> ValidatePropertyOfGame(string propertyName)
        {
            if ((propertyName == nameof(FirstStreetTimeoutInSeconds) && FirstStreetTimeoutInSeconds <= 0)
                || (propertyName == nameof(NextStreetTimeoutInSeconds) && NextStreetTimeoutInSeconds <= 0)
                || (propertyName == nameof(FantasyTimeoutInSeconds) && IsEnabledFantasyTimeout && FantasyTimeoutInSeconds <= 0))
            {
                yield return new ValidationError("The timeout must be greater than 0");
            }
        }
    }
}
