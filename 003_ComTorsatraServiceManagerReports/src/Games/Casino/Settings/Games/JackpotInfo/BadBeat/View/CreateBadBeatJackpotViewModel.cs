using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View {
	/// <summary>
	/// View model for the "create new bad beat jackpot" window.
	/// </summary>
	public class CreateBadBeatJackpotViewModel : BadBeatJackpotViewModel {
		private readonly BLBaseGUID walletId;
		private readonly BLBaseGUID gameTypeId;

		private readonly SessionContext context;
		private readonly Action<bool, JackpotName> onSave;

		/// <summary>
		/// Here walletId and gameTypeId keep their default values and onSave stays null, which Save
		/// tolerates.
		/// </summary>
		public CreateBadBeatJackpotViewModel(SessionContext context, JackpotRepository repository) 
			: base(OperationType.Create, context, repository) => this.context = context;

		/// <summary>
		/// Creates the instance with a fixed wallet and game type.
		/// </summary>
		/// <param name="walletId">The wallet Id.</param>
		/// <param name="gameTypeId">The game type Id.</param>
		/// <param name="context">The session context.</param>
		/// <param name="repository">The repository with data access methods.</param>
		/// <param name="onSave">The callback invoked after saving.</param>
		public CreateBadBeatJackpotViewModel(
			BLBaseGUID walletId, BLBaseGUID gameTypeId, SessionContext context, JackpotRepository repository, 
			Action<bool, JackpotName> onSave) : this(context, repository) {
			this.walletId = walletId;
			this.gameTypeId = gameTypeId;
			this.onSave = onSave;
			// Wallet and game type are given by the caller, so both fields are locked.
			GeneralSettingsViewModel.IsWalletReadOnly = true;
			IsGameTypeReadOnly = true;
		}

		public override async Task Load() {
			await base.Load();
			// Needs base.Load to finish first, since the default jackpot is built from
			// minCombinationsConfig.
			BadBeatJackpot defaultJackpot = new BadBeatJackpot(walletId, gameTypeId, minCombinationsConfig, context);
			SetJackpot(defaultJackpot);
			IsLoading = false;
		}

		protected override async Task Save() {
			GeneralJackpotSettings generalSettings = GeneralSettingsViewModel.GetSettings();
			FeeStructure feeStructure = GetFeeStructure();
			Requirements requirements = GetRequirements();
			PayoutSettings payoutSettings = GetPayoutSettings();
			// The null id marks a jackpot that has none yet.
			BadBeatJackpot jackpot = new BadBeatJackpot(null, generalSettings, feeStructure, requirements, payoutSettings);
			var result = await repository.CreateBadBeatJackpot(jackpot);
			OnSave(result.IsLoaded);
			// Called on failure too, with false and whatever value the result holds.
			onSave?.Invoke(result.IsLoaded, result.Value);
		}
	}
}
