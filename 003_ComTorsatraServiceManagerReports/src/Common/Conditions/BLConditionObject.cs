namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions
{
    /// <summary>
    /// An object a condition can test (e.g. the tournament), by the name the server gives it.
    /// </summary>
    public class BLConditionObject
    {
        public BLConditionObject(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
