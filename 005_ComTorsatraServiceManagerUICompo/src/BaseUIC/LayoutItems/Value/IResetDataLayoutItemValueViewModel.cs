namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// A field whose loaded choices can be dropped.
    /// </summary>
    public interface IResetDataLayoutItemValueViewModel : ILayoutItemValueViewModel
    {
        void ResetData();
    }
}
