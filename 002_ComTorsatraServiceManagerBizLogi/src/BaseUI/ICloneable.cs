namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A typed copy of an object.
    /// </summary>
    public interface ICloneable<out T>
    {
        T Clone();
    }
}
