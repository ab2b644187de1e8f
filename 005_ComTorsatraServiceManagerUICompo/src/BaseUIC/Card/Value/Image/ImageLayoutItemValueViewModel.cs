using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Image
{
    /// <summary>
    /// Editor of an image property.
    /// </summary>
    public class ImageLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<ImageData>
    {
    }
}
