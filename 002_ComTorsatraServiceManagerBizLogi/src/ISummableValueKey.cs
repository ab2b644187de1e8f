namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// The key of a summable value: only values with equal keys are added together.
    /// </summary>
    public interface ISummableValueKey
    {
    }
}
