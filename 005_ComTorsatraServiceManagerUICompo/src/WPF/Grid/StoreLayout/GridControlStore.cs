/*
 * Saved grid layout: one entry per column plus the grid's filter expression as text.
 */
using DevExpress.Data;
using System.Xml.Serialization;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.StoreLayout
{
    public class GridControlStore
    {
        public GridColumnStoreItem[] Columns { get; set; }
        public string FilterString { get; set; }
    }
}
