/*
 * Edits a stored bad beat jackpot. After the base configuration load it fetches the jackpot by id
 * and shows it. On save it sends back a jackpot rebuilt from the window under the same id.
 */
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View {
	/// <summary>
	/// View model for the "edit existing bad beat jackpot" window.
	/// </summary>
	public class EditBadBeatJackpotViewModel : BadBeatJackpotViewModel {
		private readonly BLBaseGUID jackpotId;
		/// <summary>
		/// Kept from Load so Save can reuse its general settings, which means Save must not run
		/// before Load.
		/// </summary>
		private BadBeatJackpot jackpot;

		public EditBadBeatJackpotViewModel(BLBaseGUID jackpotId, SessionContext context, JackpotRepository repository)
			: base(OperationType.Edit, context, repository) => this.jackpotId = jackpotId;

		public override async Task Load() {
			await base.Load();
			var callResult = await repository.GetJackpot<BadBeatJackpot>(jackpotId);
			jackpot = callResult.Value;
			SetJackpot(jackpot);
			IsLoading = false;
		}

		protected override async Task Save() {
			// Only the current and initial amounts are taken from the general settings view model.
			// The rest of the loaded general settings is sent back unchanged.
			jackpot.GeneralSettings.CurrentAmount = GeneralSettingsViewModel.CurrentAmount;
			jackpot.GeneralSettings.InitialAmount = GeneralSettingsViewModel.InitialAmount;
			FeeStructure feeStructure = GetFeeStructure();
			Requirements requirements = GetRequirements();
			PayoutSettings payoutSettings = GetPayoutSettings();
			jackpot = new BadBeatJackpot(jackpotId, jackpot.GeneralSettings, feeStructure, requirements, payoutSettings);
			var result = await repository.SetJackpot(jackpot);
			OnSave(result.IsLoaded);
		}
	}
}
