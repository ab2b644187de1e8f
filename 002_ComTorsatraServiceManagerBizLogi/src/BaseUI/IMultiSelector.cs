namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A value made of several selected items; reports show it by its text.
    /// </summary>
    public interface IMultiSelector
    {
    }
}
