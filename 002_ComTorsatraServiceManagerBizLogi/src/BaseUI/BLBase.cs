using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The base of every business object that reports, cards and actions show.
    /// </summary>
    [Serializable]
    public abstract class BLBase
    {
    }
}
