using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General
{
    /// <summary>
    /// An option of a tournament setting's editor: checked when the setting has it on, its fields
    /// filled from the setting then, and written back (or reset) on saving.
    /// </summary>
    internal abstract class BaseTournamentSettingOptionViewModel : BaseOptionViewModel
    {
        protected TournamentSettingsBean bean;
        protected BLBaseTournamentSetting tournamentSetting;

        protected BaseTournamentSettingOptionViewModel(TounamentSettingOptionType optionType)
        {
            OptionType = optionType;
        }

        public TounamentSettingOptionType OptionType { get; }

        public virtual void Load(TournamentSettingsBean bean)
        {
            this.bean = bean;
            IsReadOnly = bean.IsGeneralSettingsReadOnly;
        }

        public abstract void SetDefault();

        /// <summary>
        /// Checks the option when the setting has it on, tells the other panels of it unless the
        /// option keeps that to its click (TellStoredChecked), and then fills its fields from the setting.
        /// </summary>
        public void Init(BLBaseTournamentSetting tournamentSetting)
        {
            OptionChecked = CalcCheckOption(tournamentSetting);
            if (OptionChecked)
            {
                TellStoredChecked();
                InitCheckedOption(tournamentSetting);
            }
        }

        /// <summary>
        /// Tells the other panels that the stored setting has the option on, as a click on its check
        /// box does.
        /// </summary>
        protected virtual void TellStoredChecked()
        {
            CheckOptionCommand.Execute(null);
        }

        /// <summary>
        /// The setting Save writes into.
        /// </summary>
        public void SetTournamentSetting(BLBaseTournamentSetting tournamentSetting)
        {
            this.tournamentSetting = tournamentSetting;
        }

        /// <summary>
        /// Whether the setting has the option on.
        /// </summary>
        protected abstract bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting);

        protected virtual void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
        }

        protected override void OnOpenDocLink()
        {
            DocPage?.Open(bean.WebDocPageUrl);
        }
    }
}
