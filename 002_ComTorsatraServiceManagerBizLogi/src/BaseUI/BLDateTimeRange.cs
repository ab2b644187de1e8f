using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A range of date and time, shown and edited as one value.
    /// </summary>
    [Serializable]
    public class BLDateTimeRange
    {
    }
}
