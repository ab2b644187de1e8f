/*
 * Tab page that hosts one control filling the page and bolds its header when told its content has
 * data. The two-parameter variant adds a read-only Id fixed at construction.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public partial class ContentTabPage<T> : XtraTabPage
        where T : Control
    {
        public T Content { get; private set; }

        public ContentTabPage()
        {
            InitializeComponent();
        }

        public ContentTabPage(T content)
            : this()
        {
            SetContent(content);
        }

        /// <summary>
        /// Each call adds the control to Controls. Calling it twice leaves the earlier control on
        /// the page while Content refers only to the latest one.
        /// </summary>
        public void SetContent(T content)
        {
            Content = content;
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
        }

        public void OnContentChanged(bool hasData)
        {
            // The header is bold only while hasData is true and returns to regular as soon as it
            // is false.
            Appearance.Header.FontStyleDelta = hasData ? FontStyle.Bold : FontStyle.Regular;
        }
    }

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
