/*
 * Opens EditJackpotInfoForm for one BLJackpotSettings. One overload builds its own form and, on
 * save, sends the jackpot to the server through JackpotRepository. The other reuses a form
 * supplied by the caller and only refreshes a grid after saving. Both overloads load the form
 * through InitJackpotsettingForm and write it back through FillJackpotsettings.
 * FillJackpotsettings decides whether the save goes ahead.
 */
using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Casino;
using DevExpress.XtraGrid;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common {
    internal static class JackpotSettingsHelper {
        #region Public methods
        /// <summary>
        /// A null jackpot opens nothing. The form's currency comes from the jackpot's wallet.
        /// </summary>
        public static void ShowEditJackpotsettingsForm(BLJackpotSettings jackpot, IServer server)
        {
            if (jackpot == null)
            {
                return;
            }

            var bean = new JackpotBean();
            var sessionData = SessionDataCache.Instance[server];
            var walletId = jackpot.WalletId;

            bean.CurrencyCode = sessionData.GetWalletCurrencyCode(walletId);

            var form = new EditJackpotInfoForm(bean);

            InitJackpotsettingForm(form, jackpot);
            // The jackpot object is updated in place before the server call. If SetJackpot fails,
            // the error goes to MessageHelper.ProcessError and the local object keeps the edited
            // values. Nothing is sent when FillJackpotsettings returns false.
            form.OnSave = async () => {
                if (FillJackpotsettings(form, jackpot) == false) {
                    return;
                }

                var jackpotRepository = new JackpotRepository(server);

                try {
                    await jackpotRepository.SetJackpot(jackpot);
                } catch (Exception exception) {
                    MessageHelper.ProcessError(exception);
                }
            };
            form.Show();
        }
        /// <summary>
        /// This overload makes no server call. Edits land on the jackpot object bound to the grid,
        /// and a refresh shows them. Assigning OnSave again replaces the handler a reused form had.
        /// </summary>
        public static void ShowEditJackpotsettingsForm(EditJackpotInfoForm form, BLJackpotSettings jackpot, GridControl gridControl) {
            if (jackpot == null) {
                return;
            }

            InitJackpotsettingForm(form, jackpot);
            form.OnSave = () => {
                if (FillJackpotsettings(form, jackpot) == false) {
                    return;
                }

                gridControl.RefreshDataSource();
            };
            form.Show();
        }

        #endregion Public methods
        #region Private methods
        #region Init and Fill
        /// <summary>
        /// Loads every field and applies the currency mask to all five amount inputs.
        /// </summary>
        private static void InitJackpotsettingForm(EditJackpotInfoForm form, BLJackpotSettings jackpot) {
            form.CurrentAmount = jackpot.CurrentAmount.Value;
            form.InitialAmount = jackpot.InitialAmount.Value;
            form.JackpotName = jackpot.Name;
            form.OnwerName = jackpot.OwnerName;
            form.Simulator = jackpot.Simulated;
            form.CurrentSimulatedAmount = jackpot.SimulatedAmount.Value;
            form.SingleIncreaseByBots = jackpot.SingleIncreaseByBots;
            form.SetBotPeriodSeconds(jackpot.BotPeriodSeconds);
            form.MinJackpotForBot = jackpot.LowerBoundForBotToHitJackpot.Value;
            form.MaxJackpotForBot = jackpot.UpperBoundForBotToHitJackpot.Value;
            form.ResizeForm();

            var moneyMask = LocalValidityMasks.Currency;

            form.CurrentAmountMask = moneyMask;
            form.InitialAmounttMask = moneyMask;
            form.CurrentSimulatedAmountMask = moneyMask;
            form.MinJackpotForBotMask = moneyMask;
            form.MaxJackpotForBotMask = moneyMask;
            // Turning simulation off raises the current amount to at least the initial amount and
            // copies it into the simulated amount. For example, current 50 and initial 100 both
            // become 100.
            form.OnSimulatedEnabled = () => {
                if (form.Simulator == false) {
                    if (form.CurrentAmount < form.InitialAmount) {
                        form.CurrentAmount = form.InitialAmount;
                    }

                    form.CurrentSimulatedAmount = form.CurrentAmount;
                }
            };
        }

        /// <summary>
        /// ResetChanged runs first so that Changed at the end reflects only this save. When Changed
        /// is false, callers skip the server call or grid refresh.
        /// </summary>
        private static bool FillJackpotsettings(EditJackpotInfoForm form, BLJackpotSettings jackpot) {
            jackpot.ResetChanged();

            var walletId = jackpot.WalletId;

            jackpot.CurrentAmount = new Money(form.CurrentAmount, walletId);
            jackpot.InitialAmount = new Money(form.InitialAmount, walletId);
            jackpot.Simulated = form.Simulator;
            jackpot.SimulatedAmount = new Money(form.CurrentSimulatedAmount, walletId);
            jackpot.SingleIncreaseByBots = form.SingleIncreaseByBots;
            jackpot.LowerBoundForBotToHitJackpot = new Money(form.MinJackpotForBot, walletId);
            jackpot.UpperBoundForBotToHitJackpot = new Money(form.MaxJackpotForBot, walletId);

            // An inverted bot range is discarded rather than rejected. For example, a minimum of
            // 500 and a maximum of 200 become 0 and 0.
            if (jackpot.LowerBoundForBotToHitJackpot > jackpot.UpperBoundForBotToHitJackpot) {
                jackpot.LowerBoundForBotToHitJackpot = Money.ZERO;
                jackpot.UpperBoundForBotToHitJackpot = Money.ZERO;
            }

            var initialAmount = jackpot.InitialAmount;

            // Only the amount that is in use is checked against the initial amount: the simulated
            // amount when simulated, the current amount otherwise. Answering Yes raises it to the
            // initial amount. Answering No returns false and keeps the form open, although the
            // other fields have already been copied onto the jackpot.
            if (jackpot.Simulated) {
                if (jackpot.SimulatedAmount < initialAmount) {
                    if (MessageHelper.ShowQuestionMessage(
                        string.Format(Resources.INCREASE_AMOUNT_TO_INITIAL_AMOUNT, "Simulated")) == DialogResult.Yes) {
                        jackpot.SimulatedAmount = initialAmount;
                    }
                    else {
                        return false;
                    }
                }
            } else if (jackpot.CurrentAmount < initialAmount) {
                if (MessageHelper.ShowQuestionMessage(
                    string.Format(Resources.INCREASE_AMOUNT_TO_INITIAL_AMOUNT, "Jackpot")) == DialogResult.Yes) {
                    jackpot.CurrentAmount = initialAmount;
                }
                else {
                    return false;
                }
            }

            // The form is closed only after all checks pass.
            form.Close();

            return jackpot.Changed;
        }

        #endregion Init and Fill
        #endregion Private methods
    }
}
