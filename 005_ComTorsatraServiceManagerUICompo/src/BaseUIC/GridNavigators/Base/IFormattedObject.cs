namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// A grid cell value that keeps the raw value beside the value shown.
    /// </summary>
    public interface IFormattedObject
    {
        object Value { get; }

        object FormattedValue { get; }
    }
}
