namespace Com.Torsatra.ServiceManager.General
{
    /// <summary>
    /// The text shown in place of a value that could not be found.
    /// </summary>
    public class ErrorString
    {
        private const string TEXT = "#Error#";

        public override string ToString()
        {
            return TEXT;
        }
    }
}
