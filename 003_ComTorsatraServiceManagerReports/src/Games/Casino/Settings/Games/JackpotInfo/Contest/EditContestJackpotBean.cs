/*
 * Shared state between EditContestJackpotActionLogic and EditContestJackpotForm. The action logic
 * fills the jackpot, currency and formatting data and the EditContestSetting and Save delegates.
 * The form writes Comment, edits Jackpot in place, and sets AfterSave.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Contest
{
    class EditContestJackpotBean
    {
        public BLContestJackpot Jackpot { get; set; }
        public string Comment { get; set; }

        public string CurrencyName { get; set; }
        public string CurrencyCode { get; set; }

        public IFormatProvider FormatProvider { get; set; }
        public ValidityData CurrencyMask { get; set; }

        public Action EditContestSetting;
        public Action Save;
        public Action<bool> AfterSave;
    }
}
