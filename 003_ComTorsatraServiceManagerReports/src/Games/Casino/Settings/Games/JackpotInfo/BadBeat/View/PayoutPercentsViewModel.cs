/*
 * Holds the five editable payout shares of a bad beat jackpot and derives from them what stays in
 * the jackpot. Each share setter recalculates LeaveInJackpot only when its value really changes,
 * so the remainder always equals 100 minus the five shares. For example, 10 + 20 + 30 + 5 + 15
 * leaves 20. The remainder serves display and validation only and is not part of GetPercents.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View {
	/// <summary>
	/// View model for the payout percents settings.
	/// </summary>
	public class PayoutPercentsViewModel : BaseValidateViewModel {
		private decimal badBeatHand;
		private decimal winnerHand;
		private decimal restPlayers;
		private decimal otherPlayers;
		private decimal houseRevenue;
		private decimal leaveInJackpot;

		public decimal BadBeatHand {
			get => badBeatHand;
			set {
				if (SetPropertyValue(ref badBeatHand, value)) {
					UpdateLeaveInJackpot();
				}
			}
		}

		public decimal WinnerHand {
			get => winnerHand;
			set {
				if (SetPropertyValue(ref winnerHand, value)) {
					UpdateLeaveInJackpot();
				}
			}
		}

		public decimal RestPlayers {
			get => restPlayers;
			set {
				if (SetPropertyValue(ref restPlayers, value)) {
					UpdateLeaveInJackpot();
				}
			}
		}

		public decimal OtherPlayers {
			get => otherPlayers;
			set {
				if (SetPropertyValue(ref otherPlayers, value)) {
					UpdateLeaveInJackpot();
				}
			}
		}

		public decimal HouseRevenue {
			get => houseRevenue;
			set {
				if (SetPropertyValue(ref houseRevenue, value)) {
					UpdateLeaveInJackpot();
				}
			}
		}

		public decimal LeaveInJackpot {
			get => leaveInJackpot;
			private set => SetPropertyValue(ref leaveInJackpot, value);
		}

		/// <summary>
		/// Sets the view model state to the given percents.
		/// </summary>
		/// <param name="percents">The payout percents.</param>
		public void SetPercents(PayoutPercents percents) {
			// Each assignment recomputes the remainder, so it passes through intermediate values
			// until the last share is set.
			BadBeatHand = percents.BadBeatHand;
			WinnerHand = percents.WinnerHand;
			RestPlayers = percents.RestPlayers;
			OtherPlayers = percents.OtherPlayers;
			HouseRevenue = percents.HouseRevenue;
		}

		/// <summary>
		/// Gets the payout percents.
		/// </summary>
		public PayoutPercents GetPercents() =>
			new PayoutPercents(BadBeatHand, WinnerHand, RestPlayers, OtherPlayers, HouseRevenue);

		/// <summary>
		/// The first three shares must be at least 0.01, the last two may be zero, and none may
		/// exceed 100. A negative remainder means the shares sum to more than 100: for example, 50
		/// + 40 + 20 gives -10 and is flagged.
		/// </summary>
		protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
			if (propertyName == nameof(BadBeatHand) &&
			    BadBeatHand is < 0.01M or > 100M) {
				yield return new ValidationError("Value must be between 0.01 and 100");
			}
			if (propertyName == nameof(WinnerHand) &&
			    WinnerHand is < 0.01M or > 100M) {
				yield return new ValidationError("Value must be between 0.01 and 100");
			}
			if (propertyName == nameof(RestPlayers) &&
			    RestPlayers is < 0.01M or > 100M) {
				yield return new ValidationError("Value must be between 0.01 and 100");
			}
			if (propertyName == nameof(OtherPlayers) &&
			    OtherPlayers is < 0M or > 100M) {
				yield return new ValidationError("Value must be between 0 and 100");
			}
			if (propertyName == nameof(HouseRevenue) &&
			    HouseRevenue is < 0M or > 100M) {
				yield return new ValidationError("Value must be between 0 and 100");
			}
			if (propertyName == nameof(LeaveInJackpot) && LeaveInJackpot < decimal.Zero) {
				yield return new ValidationError("Value can't be negative");
			}
		}

		/// <summary>
		/// Uses the current field values, so the result is correct whichever share triggered it.
		/// </summary>
		private void UpdateLeaveInJackpot() {
			decimal percentSum = BadBeatHand + WinnerHand + RestPlayers + OtherPlayers + HouseRevenue;
			LeaveInJackpot = 100M - percentSum;
		}
	}
}
