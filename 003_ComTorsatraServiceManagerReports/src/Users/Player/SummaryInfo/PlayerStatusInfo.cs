/*
 * Resolves a status GUID to display text once, at construction, using the SYNTH_PLAYER_STATUS
 * dictionary. Text drives both ToString and CompareTo, so statuses sort by the text that is shown.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo
{
    /// <summary>
    /// A player's status as a report shows it: its name, and for a suspended player the date he
    /// is reactivated on when showReactivationDate is set.
    /// </summary>
    [Serializable]
    public class PlayerStatusInfo : IComparable
    {
        public const string PLAYER_STATUS_DICTIONARY = "SYNTH_PLAYER_STATUS";

        public PlayerStatusInfo(BLBaseGUID statusId, DateTime? reactivationDate, bool showReactivationDate, BLConstants constants, ServerDictionaries dictionaries)
        {
            StatusId = statusId;
            ReactivationDate = reactivationDate;
            var statuses = dictionaries.GetDictionary(PLAYER_STATUS_DICTIONARY);
            // A null or unknown status yields an empty name instead of a lookup exception.
            var name = statusId != null && statuses.ContainsKey(statusId) ? statuses[statusId] : string.Empty;
            // When the flag is set and a date is present, the text is the name, then " till ",
            // then the date in the culture's short "g" pattern. For example, "Suspended" becomes
            // "Suspended till " followed by the date. In every other case the text is just the
            // name.
            Text = showReactivationDate && reactivationDate.HasValue ? $"{name} till {reactivationDate.Value:g}" : name;
        }

        public BLBaseGUID StatusId { get; }

        public DateTime? ReactivationDate { get; }

        public string Text { get; }

        public int CompareTo(object obj)
        {
            // The comparison ignores case under the current culture. A null argument, or one that
            // is not a PlayerStatusInfo, compares against null, so this instance sorts after it.
            return string.Compare(Text, (obj as PlayerStatusInfo)?.Text, StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
