using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The base of every report filter.
    /// </summary>
    [Serializable]
    public abstract class BLBaseFilter
    {
    }
}
