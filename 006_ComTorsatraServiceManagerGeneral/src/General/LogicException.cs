using System;

namespace Com.Torsatra.ServiceManager.General
{
    /// <summary>
    /// A value that breaks a business rule, such as percents that do not add up.
    /// </summary>
    [Serializable]
    public class LogicException : TorsatraException
    {
        public LogicException(string message)
            : base(message)
        {
        }
    }
}
