/*
 * Shared base for poker-tournament mission view models, handling the tournaments filter rule that
 * each such mission carries. The selector passed to the constructor is loaded from the contest's
 * table access rules in Init and follows the read-only state. SetMission and SaveMission exchange
 * its SelectedKey with the mission's TournamentsFilterRuleId. The kick-players and
 * play-tournaments view models call these overrides first and then handle their own fields.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.View
{
	internal abstract class PokerTournamentsMissionDetailsViewModel<TMission> : MissionDetailsViewModel<TMission> where TMission : PokerTournamentsMission
	{
		protected PokerTournamentsMissionDetailsViewModel(AccessRuleSingleSelectionViewModel tournamentsAccessRuleViewModel)
		{
			TournamentsAccessRuleViewModel = tournamentsAccessRuleViewModel;
		}

		public AccessRuleSingleSelectionViewModel TournamentsAccessRuleViewModel { get; }

		/// <summary>
		/// Does not call base.Init, which is empty in MissionDetailsViewModel.
		/// </summary>
		public override void Init(MissionBasedContestBean bean)
		{
			TournamentsAccessRuleViewModel.SetData(bean.TablesAccessRules);
		}

		public override void SetReadOnly(bool isReadonly)
		{
			base.SetReadOnly(isReadonly);
			TournamentsAccessRuleViewModel.IsReadOnly = isReadonly;
		}

		protected override void SetMission(TMission mission)
		{
			TournamentsAccessRuleViewModel.SelectedKey = mission.TournamentsFilterRuleId;
		}

		protected override void SaveMission(TMission mission)
		{
			mission.TournamentsFilterRuleId = TournamentsAccessRuleViewModel.SelectedKey;
		}
	}
}
