// Stand-in for DevExpress WinForms tab pages, grid and scheduler types (DevExpress.XtraTab, .XtraGrid, .XtraScheduler): only the members this program calls.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// The tab control that holds XtraTabPages; the designer brackets its set-up with
    /// BeginInit/EndInit.
    /// </summary>
    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Starts the designer's set-up (nothing to defer here).
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Ends the designer's set-up.
        /// </summary>
        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A tab page whose header appearance can be set.
    /// </summary>
    public class XtraTabPage : TabPage
    {
        /// <summary>
        /// The appearance of the page's parts.
        /// </summary>
        public PageAppearance Appearance { get; } = new PageAppearance();
    }

    /// <summary>
    /// The appearance of a tab page's parts.
    /// </summary>
    public class PageAppearance
    {
        /// <summary>
        /// The appearance of the tab header.
        /// </summary>
        public AppearanceObject Header { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// A WinForms grid bound to a data source.
    /// </summary>
    public class GridControl : DataGridView
    {
        /// <summary>
        /// Shows the data source's current content again.
        /// </summary>
        public void RefreshDataSource()
        {
            object dataSource = DataSource;
            DataSource = null;
            DataSource = dataSource;
        }
    }
}

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// A scheduled item.
    /// </summary>
    public interface Appointment
    {
        /// <summary>
        /// The object the appointment stands for.
        /// </summary>
        object Id { get; }
    }
}
