using System;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// A person's date of birth: a date without time.
    /// </summary>
    [Serializable]
    public class BLBirthday
    {
        public BLBirthday(DateTime date)
        {
            Date = date.Date;
        }

        public DateTime Date { get; }

        public override string ToString()
        {
            return Date.ToShortDateString();
        }
    }
}
