/*
 * Holds one ban record read from the server's TBanInfo and formats it as a single line of text.
 */
using System;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Ban
{
    /// <summary>
    /// A player's ban: when, by which admin and why.
    /// </summary>
    [Serializable]
    public class BLBanInfo
    {
        public BLBanInfo(TBanInfo transport)
        {
            Date = transport.date;
            Admin = transport.admin;
            Reason = transport.reason;
        }

        public DateTime Date { get; }

        public string Admin { get; }

        public string Reason { get; }

        public override string ToString()
        {
            // The colon and the reason are added only when Reason is neither null nor empty. The
            // date uses the current culture's general short date and time format.
            return string.IsNullOrEmpty(Reason) ? $"Banned {Date:g} by {Admin}" : $"Banned {Date:g} by {Admin}: {Reason}";
        }
    }
}
