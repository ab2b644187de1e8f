/*
 * Copies casino game parameters between a BLBaseGameParametersWizard and the controls of a
 * BaseGameSettingsForm. ShowPages turns pages on from the per-game wizard config.
 * InitGameSettingsForm loads game math, autocontrol, comfortable play and jackpots into the
 * controls and hooks up jackpot recalculation. FillGameParametersWizard later writes the control
 * values back and replaces the wizard's jackpots and game math with new objects. Each method looks
 * up the wizard config and session data from SessionDataCache for the wizard's server on every
 * call. Only BLCasinoGameMath and the Empty GUI variant are handled; any other kind throws
 * LogicException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Casino;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Utils;
using ErrorEventHandler = Com.Torsatra.ServiceManager.UIComponents.UserGUI.ErrorEventHandler;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common {
    internal static class GameSettingsHelper {
        #region Private methods
        #region Init and Fill

        /// <summary>
        /// ClearSettings runs before the type check, so an unsupported math type leaves a cleared
        /// control behind when LogicException is thrown. A non-empty AllowedPayoutPercents list
        /// switches the control to picking from those values. Otherwise the free payout slider
        /// covers 0 to 200 with a tick every 20.
        /// </summary>
        private static void InitGameMathSettings(GameMathSettingsControl control, BLBaseGameMath gameMath) {
            control.ClearSettings();
            control.PayoutPercentValueMask = LocalValidityMasks.Percent;

            if (gameMath is BLCasinoGameMath) {
                var casinoGameMath = (BLCasinoGameMath)gameMath;

                if (CollectionUtils.IsEmpty(casinoGameMath.AllowedPayoutPercents) == false) {
                    control.PredefinedPayoutPercents = true;
                    control.AllowedPayoutPercents = casinoGameMath.AllowedPayoutPercents;
                }

                control.ProbabilityMeasuresVisible = false;
            } else {
                throw new LogicException("Unknown game math type: " + gameMath.GetType());
            }

            if (control.PredefinedPayoutPercents == false) {
                // This cast throws InvalidCastException if PayoutSettingsControl is any type other
                // than VerticalSettingsControl or one derived from it.
                var setting = (VerticalSettingsControl)control.PayoutSettingsControl;

                setting.Min = 0;
                setting.Max = 200;
                setting.TickFrequency = 20;
            }

            control.SupportsNaturalGame = gameMath.SupportsNaturalGame;
            control.SupportsPayoutPercent = gameMath.SupportsPayoutPercent;
            control.UsePayoutPercent = gameMath.UsePayoutPercent;
            control.PayoutPercent = gameMath.PayoutPercent;
        }

        /// <summary>
        /// The slider covers 0 to 256 with a tick every 51, giving ticks at 0, 51, 102, 153, 204
        /// and 255. The three-digit integer mask fits that range. isSplitted only chooses the
        /// splitter subclass, and both get the same setup.
        /// </summary>
        private static VerticalSettingsControl CreateGameSettingControl(string caption, int value, bool isSplitted) {
            var lowCardsControl = isSplitted ? new VerticalSplitterSettingsControl() : new VerticalSettingsControl();

            lowCardsControl.Caption = caption;
            lowCardsControl.ValueMask = LocalValidityMasks.Integer3;
            lowCardsControl.Min = 0;
            lowCardsControl.Max = 256;
            lowCardsControl.TickFrequency = 51;
            lowCardsControl.Value = value;

            return lowCardsControl;
        }
        #endregion Init and Fill

        private static BLGameParametersWizardConfig GetGameParametersWizardConfig(IServer server, string gameName) {
            var sessionData = GetSessionData(server);

            return sessionData.GetCasinoGameWizardConfigs(gameName);
        }

        /// <summary>
        /// Builds a new game math from the control values instead of editing the wizard's existing
        /// one. Only the payout percent and the three flags are copied back, so allowed payout
        /// percents are not carried over. A config whose GuiVariantGuid differs from the Empty
        /// constant throws.
        /// </summary>
        private static BLBaseGameMath CreateGameMath(GameMathSettingsControl gameMathSettingsControl, IServer server, string gameName) {
            var gameParametersWizardConfig = GetGameParametersWizardConfig(server, gameName);
            var sessionData = GetSessionData(server);
            var casinoGameGuiTypes = sessionData.Constants.CasinoGameMathGui;

            BLBaseGameMath gameMath;

            if (gameParametersWizardConfig.GuiVariantGuid.Equals(casinoGameGuiTypes.Empty)) {
                gameMath = new BLCasinoGameMath();
            } else {
                throw new LogicException("Unknown guiVariantGuid type: " + gameParametersWizardConfig.GuiVariantGuid.GetType());
            }

            gameMath.PayoutPercent = gameMathSettingsControl.PayoutPercent;
            gameMath.UsePayoutPercent = gameMathSettingsControl.UsePayoutPercent;
            gameMath.SupportsNaturalGame = gameMathSettingsControl.SupportsNaturalGame;
            gameMath.SupportsPayoutPercent = gameMathSettingsControl.SupportsPayoutPercent;

            return gameMath;
        }

        #region Init and Fill Wizard Controls

        private static void InitGameMathSettingsControl(GameMathSettingsControl control, BLBaseGameMath gameMath) {
            InitGameMathSettings(control, gameMath);
        }

        /// <summary>
        /// The bank amount is shown with the currency code of its wallet. If the amount has no
        /// wallet, an empty code is passed. The reserved amount is formatted with the server's
        /// format provider rather than the local culture.
        /// </summary>
        private static void InitAutocontrolControl(AutocontrolControl control, BLAutocontrol autocontrol, IServer server) {
            control.BankAmountMask = LocalValidityMasks.Currency;
            control.AutoControl = autocontrol.Controlled;
            var walletCurrencyCode = string.Empty;
            var bankAvailableAmount = autocontrol.BankAvailableAmount;

            if (bankAvailableAmount.Wallet != null) {
                walletCurrencyCode = GetSessionData(server).GetWalletCurrencyCode(bankAvailableAmount.Wallet);
            }

            control.SetBankAmount(bankAvailableAmount.Value, walletCurrencyCode);

            var formatProvider = SessionDataCache.Instance.GetServerFormatProvider(server);

            control.SetBankReservedAmount(autocontrol.BankReservedAmount, formatProvider);
        }

        /// <summary>
        /// The comfortable-play checkbox is derived from MaxLossChain. For example, 5 gives a
        /// checked box with length 5, and 0 gives an unchecked box. FillGameParametersWizard stores
        /// 0 when the box is cleared, so 0 is how "off" is kept.
        /// </summary>
        private static void InitComfortablePlayAutocontrolControl(AutocontrolControl control, BLComfortablePlay comfortablePlay) {
            control.ChainMaxLengthMask = LocalValidityMasks.Integer2;
            control.ChainMaxLength = comfortablePlay.MaxLossChain;
            control.ComfortablePlayEnabled = comfortablePlay.SupportsComfortablePlay;
            control.ComfortablePlay = comfortablePlay.MaxLossChain > 0;
        }

        /// <summary>
        /// The grid is bound to the jackpots.Jackpots collection itself. The edit form and
        /// UpdateJackpots therefore change the same BLJackpotSettings objects that
        /// FillGameParametersWizard later reads from the grid.
        /// </summary>
        private static void InitJackpotsSettingsControl(JackpotsSettingsControl control, IServer server,
                                                        BLJackpots jackpots) {
            control.TotalJackpotsMask = LocalValidityMasks.Percent;
            control.DataSource = jackpots.Jackpots;

            EditJackpotInfoForm form = null;

            // All clicks share one captured form variable. While an earlier form is still open, it
            // is brought to front, and ShowEditJackpotsettingsForm then loads the clicked jackpot
            // into it and replaces its OnSave. Only when no live form exists is a new one built,
            // using the currency of the clicked jackpot's wallet.
            control.OnOpenLink = jackpot => {
                if (form != null && form.IsDisposed == false) {
                    form.BringToFront();
                } else {
                    var bean = new JackpotBean();
                    var walletId = jackpot.WalletId;

                    bean.CurrencyCode = GetSessionData(server).GetWalletCurrencyCode(walletId);
                    form = new EditJackpotInfoForm(bean);
                }
                JackpotSettingsHelper.ShowEditJackpotsettingsForm(form, jackpot, control.GridControl);
            };
        }

        #endregion Init and Fill Wizard Controls
        /// <summary>
        /// The total counts only the jackpot percentage. With jackpots present, autocontrol
        /// editable and a total of 35.5, the text is " + Total Jackpot % = 35.5", shown as normal
        /// text with saving allowed. Exactly 100 is shown as a warning but saving stays allowed.
        /// Anything above 100 shows the warning and blocks saving. Without jackpots the total stays
        /// 0.
        /// </summary>
        private static void UpdateInfoText(BLGameParametersWizardConfig gameParametersWizardConfig, BLBaseGameParametersWizard gameParametersWizard,
            JackpotsSettingsControl jackpotsSettingsControl, BaseGameSettingsForm form) {
            double total = default;
            var infoText = string.Empty;

            if (gameParametersWizardConfig.AutocontrolEditable && gameParametersWizard.Jackpots != null) {
                infoText += " + ";
            }

            if (gameParametersWizard.Jackpots != null) {
                infoText += "Total Jackpot % ";
                total += jackpotsSettingsControl.TotalJackpots;
            }

            infoText = $"{infoText}= {total:n1}";

            if (total < 100) {
                form.TotalText = infoText;
                form.EnableSaving = true;
            } else if (total == 100) {
                form.TotalWarningText = infoText;
                form.EnableSaving = true;
            } else if (total > 100) {
                form.TotalWarningText = $"Warning! {infoText}\nCummulative charge must be equals or lower than 100%!";
                form.EnableSaving = false;
            }
        }

        /// <summary>
        /// Session data is taken from the SessionDataCache singleton, keyed by server.
        /// </summary>
        private static BLSessionData GetSessionData(IServer server) {
            return SessionDataCache.Instance[server];
        }
        #endregion Private methods

        #region Public methods
        /// <summary>
        /// The game math page is turned on unconditionally. The autocontrol page is turned on when
        /// either autocontrol or comfortable play is editable for this game.
        /// </summary>
        public static void ShowPages(BaseGameSettingsForm form, IServer server, string gameName) {
            var gameParametersWizardConfig = GetGameParametersWizardConfig(server, gameName);

            form.GameMathSettingsEnabled = true;
            form.AutocontrolControlSettingsEnabled = gameParametersWizardConfig.AutocontrolEditable || gameParametersWizardConfig.ComfortPlayEditable;
        }

        /// <summary>
        /// If the wizard has no game math, the math control is left as it was. Each section is
        /// shown only when the config allows editing it and the wizard carries data for it.
        /// </summary>
        public static void InitGameSettingsForm(BaseGameSettingsForm form, BLBaseGameParametersWizard gameParametersWizard, string gameName) {
            var server = gameParametersWizard.Server;
            var gameParametersWizardConfig = GetGameParametersWizardConfig(server, gameName);
            var gameMathSettingsControl = form.GameMathSettingsControl;
            var gameMath = gameParametersWizard.GameMath;

            if (gameMath != null) {
                InitGameMathSettingsControl(gameMathSettingsControl, gameMath);
            }

            var autocontrolControl = form.AutocontrolControl;
            var jackpotsSettingsControl = form.JackpotsSettingsControl;
            var formatProvider = SessionDataCache.Instance.GetServerFormatProvider(server);

            jackpotsSettingsControl.SetFormatProvider(formatProvider);

            var autocontrol = gameParametersWizard.Autocontrol;

            if (gameParametersWizardConfig.AutocontrolEditable && autocontrol != null) {
                autocontrolControl.AutoControlVisible = true;

                var sessionsData = GetSessionData(server);
                // The dictionary indexer throws KeyNotFoundException when gameName is not a
                // configured casino game.
                var game = sessionsData.GamesConfig.CasinoGamesDictionary[gameName];
                // Wallet transfers are restricted when the game's wallet is not among the wallet
                // types marked Free.
                var restrictWalletTransfers = sessionsData.GetWalletTypes(WalletAttributes.Free).Keys.Contains(game.Wallet) == false;

                autocontrolControl.EnableAutoControlSettings(restrictWalletTransfers);
                InitAutocontrolControl(autocontrolControl, autocontrol, server);
            } else {
                autocontrolControl.AutoControlVisible = false;
            }

            var comfortablePlay = gameParametersWizard.ComfortablePlay;

            if (gameParametersWizardConfig.ComfortPlayEditable && comfortablePlay != null) {
                autocontrolControl.ComfortablePlayVisible = true;
                InitComfortablePlayAutocontrolControl(autocontrolControl, comfortablePlay);
            } else {
                autocontrolControl.ComfortablePlayVisible = false;
            }

            var jackpots = gameParametersWizard.Jackpots;

            if (jackpots != null) {
                form.JackpotsSettingsEnabled = true;
                InitJackpotsSettingsControl(jackpotsSettingsControl, server, jackpots);
                // The handler is subscribed before TotalJackpots is assigned below. If that
                // assignment raises JackpotChanged, the info text and the per-jackpot amounts are
                // computed for the loaded total straight away.
                jackpotsSettingsControl.JackpotChanged += () => {
                    UpdateInfoText(gameParametersWizardConfig, gameParametersWizard, jackpotsSettingsControl, form);
                    UpdateJackpots(jackpotsSettingsControl.GridControl, jackpotsSettingsControl.TotalJackpots);
                };
                jackpotsSettingsControl.TotalJackpots = jackpots.JackpotsPercent;
            }
        }

        /// <summary>
        /// Each jackpot's share is the total multiplied by its Percent. For example, a total of 20
        /// and a Percent of 0.25 give a JackpotPercent of 5. DataSource must be an
        /// ICollection&lt;BLJackpotSettings&gt;, or the cast throws.
        /// </summary>
        private static void UpdateJackpots(GridControl gridControl, double totalJackpots) {
            foreach (BLJackpotSettings jackpotSettings in (ICollection<BLJackpotSettings>)gridControl.DataSource) {
                jackpotSettings.JackpotPercent = totalJackpots * jackpotSettings.Percent;
            }

            gridControl.RefreshDataSource();
        }

        /// <summary>
        /// Values are written back only for sections that are editable and present in the wizard.
        /// GameMath is always replaced, even when the wizard had none on load.
        /// </summary>
        public static void FillGameParametersWizard(BaseGameSettingsForm form, BLBaseGameParametersWizard gameParametersWizard, string gameName) {
            var autocontrolControl = form.AutocontrolControl;
            var jackpotsSettingsControl = form.JackpotsSettingsControl;
            var gameMathSettingsControl = form.GameMathSettingsControl;
            var autocontrol = gameParametersWizard.Autocontrol;
            var comfortablePlay = gameParametersWizard.ComfortablePlay;
            var server = gameParametersWizard.Server;
            var gameParametersWizardConfig = GetGameParametersWizardConfig(server, gameName);

            if (gameParametersWizardConfig.AutocontrolEditable && gameParametersWizard.Autocontrol != null) {
                autocontrol.Controlled = autocontrolControl.AutoControl;
                // Only the amount comes from the control. The wallet is taken over from the
                // previous bank amount.
                autocontrol.BankAvailableAmount = new Money(autocontrolControl.BankAmount, autocontrol.BankAvailableAmount.Wallet);
            }

            if (gameParametersWizardConfig.ComfortPlayEditable && comfortablePlay != null) {
                // A cleared checkbox stores 0 regardless of the chain length typed into the
                // control.
                comfortablePlay.MaxLossChain = autocontrolControl.ComfortablePlay ? autocontrolControl.ChainMaxLength : 0;
            }

            if (gameParametersWizard.Jackpots != null) {
                // A new BLJackpots is filled in the order of the grid's data source, so the grid
                // order becomes the saved order. JackpotsPercent is then set on the new object.
                var jackpots = new BLJackpots(server);

                // reorder jackpots
                foreach (BLJackpotSettings jackpotSettings in (ICollection<BLJackpotSettings>)jackpotsSettingsControl.DataSource) {
                    jackpots.AddJackpot(jackpotSettings);
                }
                gameParametersWizard.Jackpots = jackpots;
                jackpots.JackpotsPercent = jackpotsSettingsControl.TotalJackpots;
            }
            gameParametersWizard.GameMath = CreateGameMath(gameMathSettingsControl, server, gameName);
        }
        #endregion Public methods
    }
}
