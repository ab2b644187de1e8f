/*
 * Loads a contest jackpot, fills an EditContestJackpotBean with it, and shows
 * EditContestJackpotForm bound to that bean. The constructor puts format and mask data and two
 * delegates on the bean, Save and EditContestSettings, so the form triggers them without holding
 * this object. Call reads the jackpot and its wallet names. The form then changes bean.Jackpot and
 * bean.Comment in place and invokes Save, which writes them back through JackpotRepository. Save
 * reports the outcome through the AfterSave delegate that the form registers on the same bean.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Contest
{
    class EditContestJackpotActionLogic
    {
        private readonly EditContestJackpotBean bean;

        private readonly IServer server;
        private readonly ILinksManager linksManager;
        private readonly JackpotRepository repository;

        /// <summary>
        /// The format provider comes from the per-server SessionDataCache entry, read once here.
        /// The currency name and code are looked up later in Call, because they depend on the
        /// jackpot's money type.
        /// </summary>
        public EditContestJackpotActionLogic(IServer server, ILinksManager linksManager)
        {
            this.server        = server;
            this.linksManager  = linksManager;
            this.repository    = new JackpotRepository(server);


            var sessionData    = SessionDataCache.Instance[server];

            this.bean = new EditContestJackpotBean
            {
                FormatProvider     = sessionData.ServerFormatProvider,
                CurrencyMask       = LocalValidityMasks.Currency,
                EditContestSetting = EditContestSettings,
                Save               = Save
            };
        }

        #region Public

        public async Task Call(BLBaseGUID jackpotId)
        {
            var jackpotResult = await repository.GetJackpot<BLContestJackpot>(jackpotId);
            // When the jackpot does not load, Call returns without showing anything or reporting a
            // message.
            if (jackpotResult.IsLoaded)
            {
                var jackpot = jackpotResult.Value;
                this.bean.Jackpot = jackpot;

                var sessionContext        = new SessionContext(server);

                BLBaseGUID moneyType      = jackpot.MoneyType;
                // The display name is read from the general wallet names, indexed by the jackpot's
                // MoneyType.
                this.bean.CurrencyName    = sessionContext.SessionData.GetWalletNames(WalletAttributes.General)[moneyType];
                this.bean.CurrencyCode    = sessionContext.SessionData.GetWalletCurrencyCode(moneyType);

                new EditContestJackpotForm(bean).Show();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// This is async void, so the form's invoke returns before the save finishes. The result
        /// reaches the form only through AfterSave, which receives IsLoaded. If SetJackpot throws,
        /// AfterSave is not invoked and the exception goes to MessageHelper.ProcessError.
        /// </summary>
        async private void Save()
        {
            try
            {
                var result = await repository.SetJackpot(bean.Jackpot, bean.Comment);
                this.bean.AfterSave?.Invoke(result.IsLoaded);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// Opens the contest settings editor for the leaderboard tied to this jackpot, always as
        /// ContestType.CashDropV2.
        /// </summary>
        private void EditContestSettings()
        {
            var jackpotSettings = bean.Jackpot.Settings;

            // Contest Settings Action Logic
            new ContestSettingActionLogic(server, linksManager)
                .Edit(jackpotSettings.LeaderboardSettingsId, ContestType.CashDropV2, jackpotSettings.LeaderboardScheduleType);
        }

        #endregion
    }
}
