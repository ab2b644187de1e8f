using System;

namespace Com.Torsatra.ServiceManager.General
{
    /// <summary>
    /// The program's own error: a broken rule or an unsupported value.
    /// </summary>
    [Serializable]
    public class TorsatraException : Exception
    {
        public TorsatraException(string message)
            : base(message)
        {
        }

        public TorsatraException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
