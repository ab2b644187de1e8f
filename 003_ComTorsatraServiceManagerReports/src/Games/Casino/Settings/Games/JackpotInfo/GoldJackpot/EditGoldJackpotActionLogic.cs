/*
 * Loads a gold jackpot by the GUID given at construction, derives its display data into an
 * EditGoldJackpotBean, and shows EditGoldJackpotForm bound to it. The bean carries a Save delegate
 * back to this object. Save writes the bean's jackpot through JackpotRepository with no comment
 * and reports the result through the bean's UpdateGUIAfterSaving.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using System;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot
{
    class EditGoldJackpotActionLogic
    {
        private readonly BLBaseGUID jackpotGuid;
        private readonly IServer server;
        private readonly JackpotRepository repository;

        private readonly EditGoldJackpotBean bean;


        public EditGoldJackpotActionLogic(BLBaseGUID jackpotGuid, IServer server)
        {
            this.jackpotGuid = jackpotGuid;
            this.server      = server;
            this.repository  = new JackpotRepository(server);

            this.bean        = new EditGoldJackpotBean
            {
                Save           = Save
            };
        }

        #region Public

        /// <summary>
        /// This is async void, so callers do not wait for the form to appear. Any exception from
        /// loading, Init or form setup goes to MessageHelper.ProcessError, and no form is shown.
        /// </summary>
        public async void Call()
        {
            try
            {
                var result = await repository.GetJackpot<BLGoldJackpot>(jackpotGuid);
                this.bean.Jackpot = result.Value;

                // Init reads bean.Jackpot, so it must run after the jackpot is assigned and before
                // the form is built.
                Init();

                EditGoldJackpotForm form = new EditGoldJackpotForm(bean);
                form.Init();
                form.Show();
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        #endregion

        #region Private

        private void Init()
        {
            var sessionData           = SessionDataCache.Instance[server];
            // Compares the jackpot's selected status with the server's ActiveWithPendingSettings
            // constant.
            bean.HasPendingSettings = bean.Jackpot.JackpotSettings.Status.Selected.Equals(sessionData.Constants.JackpotStatus.ActiveWithPendingSettings);
            bean.CurrencyCode = sessionData.GetWalletCurrencyCode(bean.Jackpot.CurrentJackpotAmount.Wallet);
        }

        async private void Save()
        {
            try
            {
                var    jackpot = bean.Jackpot;
                // The repository is passed null as the comment, unlike the contest save.
                var result = await repository.SetJackpot(jackpot, null);
                bean.UpdateGUIAfterSaving?.Invoke(result.IsLoaded);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        #endregion
    }
}
