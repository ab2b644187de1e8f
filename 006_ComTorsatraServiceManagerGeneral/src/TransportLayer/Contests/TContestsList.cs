using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The filter of the contests list report: the contest settings whose contests are listed and
    /// the statuses (each null or empty for any).
    /// </summary>
    [Serializable]
    public class TContestsListFilter : TBaseFilter
    {
        public TGuid[] contestSetting;

        public string[] status;
    }

    /// <summary>
    /// A row of the contests list report: one contest, a run of a contest setting.
    /// </summary>
    [Serializable]
    public class TContestsListItem : TIdentifiableTransportObject
    {
        public string name;

        public TGuid contestSetting;

        public string contestSettingName;

        public string status;

        public DateTime? startDate;

        public DateTime? finishDate;
    }
}
