using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    /// <summary>
    /// A tab page keyed by an identifier of type T, with content of type V.
    /// </summary>
    public class ContentTabPage<T, V> : ContentTabPage<V>
        where V : Control
    {
        /// <summary>
        /// This constructor leaves Content null until SetContent is called.
        /// </summary>
        public ContentTabPage(T id)
        {
            this.Id = id;
        }

        public ContentTabPage(T id, V content)
            : base(content)
        {
            this.Id = id;
        }

        public T Id { get; private set; }
    }
}
