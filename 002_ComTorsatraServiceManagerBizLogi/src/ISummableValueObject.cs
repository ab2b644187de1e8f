/*
 * Object that carries one summable value; TypeExtensions.IsSummable treats such types as summable.
 */
namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface ISummableValueObject
    {
        ISummableValue SummableValue { get; }
    }
}
