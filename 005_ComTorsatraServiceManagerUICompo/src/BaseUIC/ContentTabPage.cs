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
        /// The content fills the page. Calling this again adds another control, and earlier ones
        /// stay in Controls.
        /// </summary>
        public void SetContent(T content)
        {
            Content = content;
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
        }

        /// <summary>
        /// The tab header is shown in bold while the content has data.
        /// </summary>
        public void OnContentChanged(bool hasData)
        {
            Appearance.Header.FontStyleDelta = hasData ? FontStyle.Bold : FontStyle.Regular;
        }
    }
}
