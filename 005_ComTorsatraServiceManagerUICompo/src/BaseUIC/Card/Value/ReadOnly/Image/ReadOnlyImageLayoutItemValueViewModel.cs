/*
 * Read-only card value holding image data as a byte array.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly.Image
{
    public class ReadOnlyImageLayoutItemValueViewModel : ReadOnlySimpleValueLayoutItemValueViewModel<byte[]>
    {
    }
}
