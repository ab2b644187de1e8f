using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// An object that checks its own values before it is saved.
    /// </summary>
    public interface IBizObjectVerificator
    {
        /// <summary>
        /// The errors found; null or empty when the object may be saved.
        /// </summary>
        ICollection<string> Verify();
    }
}
