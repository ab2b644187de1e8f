namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// A field that loads its choices, for instance from the server.
    /// </summary>
    public interface ILoadDataLayoutItemValueViewModel : ILayoutItemValueViewModel
    {
        void LoadData();
    }
}
