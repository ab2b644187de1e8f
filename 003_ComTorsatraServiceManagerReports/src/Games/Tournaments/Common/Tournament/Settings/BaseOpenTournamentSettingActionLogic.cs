/*
 * Decides whether a tournament setting opens for editing or only for viewing. The choice rests on
 * two permissions checked once at construction and, for full reports, on the setting's status.
 * Subclasses supply the ITournamentSettingActionLogic that carries out the action, and Edit, View
 * and Open each request a new one through CreateActionLogic. Without either permission, both Call
 * overloads throw a TorsatraException.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings
{
	internal abstract class BaseOpenTournamentSettingActionLogic
	{
		private readonly bool viewSettingEnabled;
		protected readonly bool editSettingEnabled;
		protected readonly IServer server;

		protected BaseOpenTournamentSettingActionLogic(IServer server, string editPermission, string viewPermission)
		{
			this.server = server;
			editSettingEnabled = PermissionsUtils.Check(editPermission, server);
			viewSettingEnabled = PermissionsUtils.Check(viewPermission, server);
		}

		protected abstract ITournamentSettingActionLogic CreateActionLogic();

		protected static bool IsEditable(BLBaseTournamentSettingReport tournament)
		{
			// Status constants come from the session cache of the tournament's own server, not
			// from the server passed to the constructor.
			var settingsStatusConstants =
				SessionDataCache.Instance[tournament.Server].Constants.TourneySettingsStatuses;
			var currentTournamentSettingStatus = tournament.Status.Selected;

			// Editable only in Virgin or Closed status, and only for tournaments that are not
			// satellites.
			return (currentTournamentSettingStatus.Equals(settingsStatusConstants.Virgin) ||
			        currentTournamentSettingStatus.Equals(settingsStatusConstants.Closed)) &&
			       !tournament.IsSatelliteTournament;
		}

		public bool EditSettingEnabled(BLBaseTournamentSettingReport tournament)
		{
			return editSettingEnabled && IsEditable(tournament);
		}

		public bool ViewSettingEnabled => viewSettingEnabled;

		public void Call(BLBaseGUID tournamentSettingId)
		{
			// This overload has only an id, so the edit permission alone opens the setting for
			// editing, with no status or satellite check.
			if (editSettingEnabled)
			{
				Open(tournamentSettingId, true);
				return;
			}

			if (viewSettingEnabled)
			{
				Open(tournamentSettingId, false);
				return;
			}

			throw new TorsatraException("Admin doesn't have permissions to open tournament setting");
		}

		public virtual void Call(BLBaseTournamentSettingReport tournamentSettingReport)
		{
			var tournamentSettingId = tournamentSettingReport.Guid;
			var tournamentSettingStatus = tournamentSettingReport.Status.GetCurrentItemText;

			// A report that fails IsEditable falls back to view-only when the view permission is
			// held, for example a satellite tournament opened by someone with edit permission.
			if (editSettingEnabled && IsEditable(tournamentSettingReport))
			{
				Edit(tournamentSettingReport.TournamentType, tournamentSettingStatus, tournamentSettingId);
				return;
			}

			if (viewSettingEnabled)
			{
				View(tournamentSettingReport.TournamentType, tournamentSettingStatus, tournamentSettingId);
				return;
			}

			throw new TorsatraException("Admin doesn't have permissions to open tournament setting");
		}

		private void Edit(TournamentType tournamentType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
		{
			CreateActionLogic().Edit(tournamentType, tournamentSettingStatus, tournamentSettingId);
		}

		private void View(TournamentType tournamentType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
		{
			CreateActionLogic().View(tournamentType, tournamentSettingStatus, tournamentSettingId);
		}

		private void Open(BLBaseGUID tournamentSettingId, bool editable)
		{
			CreateActionLogic().Open(tournamentSettingId, editable);
		}
	}
}
