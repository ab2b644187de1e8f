/*
 * Opens bounty jackpot create and edit windows for one server connection, sharing a single session
 * context and repository among all the windows it opens. The two permission flags are checked
 * once, in the constructor. Create and Edit show non-modal windows and return at once, handing the
 * optional callback to the view model.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	/// <summary>
	/// Main entry point for the bounty jackpot functionality.
	/// </summary>
	internal class BountyJackpotService {
		private readonly SessionContext context;
		private readonly JackpotRepository repository;

		public BountyJackpotService(IServer server) {
			context = new SessionContext(server);
			repository = new JackpotRepository(server);
			// Cached here, so permission changes made after construction are not seen.
			CreateEnabled = PermissionsUtils.Check("Create bounty jackpot", server);
			EditEnabled = PermissionsUtils.Check("Edit jackpot", server);
		}

		public bool CreateEnabled { get; }
		public bool EditEnabled { get; }

		public void Create(Action<bool, BountyJackpotItem> action = null) {
			BountyJackpotWindow window =
				new BountyJackpotWindow(new CreateBountyJackpotViewModel(context, repository, action));
			window.Show();
		}

		public void Edit(BLBaseGUID jackpotId, Action<bool, BountyJackpotItem> action = null) {
			BountyJackpotWindow window =
				new BountyJackpotWindow(new EditBountyJackpotViewModel(jackpotId, context, repository, action));
			window.Show();
		}
	}
}
