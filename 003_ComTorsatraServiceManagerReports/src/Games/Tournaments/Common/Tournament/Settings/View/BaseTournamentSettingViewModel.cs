/*
 * Serves as the base for one section of a tournament-setting form. Load stores the bean and takes
 * read-only mode and tourney type from it. Init fills the section from an existing setting,
 * SetTournamentSetting stores the target object, and Save writes the section's values into that
 * target.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    internal abstract class BaseTournamentSettingViewModel : BaseValidateViewModel
    {
        protected TournamentSettingsBean bean;
        protected BLBaseTournamentSetting tournamentSetting;

        private TourneyTypes tourneyType;
        public TourneyTypes TourneyType { get { return tourneyType; } set { this.SetPropertyValue(ref this.tourneyType, value); } }

        public abstract void SetDefault();

        public virtual void Load(TournamentSettingsBean bean)
        {
            this.bean = bean;
            base.IsReadOnly = bean.IsGeneralSettingsReadOnly;
            TourneyType = bean.TourneyType;
        }

        public abstract void Init(BLBaseTournamentSetting tournamentSetting);
        public abstract void Save();

        public virtual void SetTournamentSetting(BLBaseTournamentSetting tournamentSetting)
        {
            // Save implementations write into this object, so it must be set before Save is
            // called.
            this.tournamentSetting = tournamentSetting;
        }
    }
}
