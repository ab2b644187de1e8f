/*
 * Turns a grid cell's data into a GridCellRow that pairs the column's field name with the row's
 * expando object. Binding back is not supported and throws NotSupportedException.
 */
using System;
using System.Dynamic;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class GridCellRowConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not cell data give null. The row cast throws if the row is neither
            // null nor an ExpandoObject.
            if (!(value is GridCellData data)) return null;
            string field = data.Column.FieldName;
            var obj = (ExpandoObject)data.Row;
            return new GridCellRow(field, obj);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// Immutable pair of field name and row object, created by GridCellRowConverter for each
    /// converted cell.
    /// </summary>
    public class GridCellRow
    {
        #region Constructor

        public GridCellRow(string field, ExpandoObject obj)
        {
            Field = field;
            Object = obj;
        }

        #endregion

        #region Properties

        public string Field { get; }

        public ExpandoObject Object { get; }

        #endregion
    }
}
