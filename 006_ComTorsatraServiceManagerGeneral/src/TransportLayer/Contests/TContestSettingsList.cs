using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The filter of the contest settings report: a name mask and the status (null for any).
    /// </summary>
    [Serializable]
    public class TContestSettingsListFilter : TBaseFilter
    {
        public string name;

        public bool? enabled;
    }

    /// <summary>
    /// A row of the contest settings report.
    /// </summary>
    [Serializable]
    public class TContestSettingsListItem : TIdentifiableTransportObject
    {
        public string name;

        public TGuid contestType;

        public bool enabled;

        public TContestSchedule schedule;
    }
}
