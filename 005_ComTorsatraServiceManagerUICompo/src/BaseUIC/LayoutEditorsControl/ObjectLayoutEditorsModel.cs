namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl
{
    /// <summary>
    /// The layout model of a single business object, as cards and card lists show it.
    /// </summary>
    public class ObjectLayoutEditorsModel : BaseLayoutEditorsModel
    {
        public ObjectLayoutEditorsModel(object obj)
            : base(obj)
        {
        }
    }
}
