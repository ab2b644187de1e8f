using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View
{
    /// <summary>
    /// The grid of a section's rows: a colour cell is edited with a colour dialog and an icon
    /// (image bytes) cell with a file dialog, each on a double click. The icon columns are added here
    /// where the grid generated none (Mono's grid skips a byte[] property; Windows makes it an image column).
    /// </summary>
    internal class AppearanceGrid : DataGridView
    {
        public AppearanceGrid()
        {
            Dock = DockStyle.Fill;
            AllowUserToAddRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            CellDoubleClick += (sender, args) => EditCell(args.RowIndex, args.ColumnIndex);
            DataBindingComplete += (sender, args) => AddIconColumns();
            CellFormatting += (sender, args) =>
            {
                // Mono's image cell hands an empty icon to the image converter, which refuses null.
                if (args.Value == null && Columns[args.ColumnIndex] is DataGridViewImageColumn)
                {
                    args.Value = args.CellStyle.NullValue as System.Drawing.Image;
                    args.FormattingApplied = true;
                }
            };
        }

        private void AddIconColumns()
        {
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(DataSource))
            {
                if (property.PropertyType == typeof(byte[]) && Columns.Cast<DataGridViewColumn>().All(existing => existing.DataPropertyName != property.Name))
                {
                    Columns.Add(new DataGridViewImageColumn { Name = property.Name, DataPropertyName = property.Name, HeaderText = property.DisplayName, ValueType = typeof(byte[]) });
                }
            }
        }

        private void EditCell(int row, int column)
        {
            if (row < 0 || column < 0)
            {
                return;
            }

            var cell = Rows[row].Cells[column];
            var type = Columns[column].ValueType;
            if (type == typeof(System.Drawing.Color))
            {
                using (var dialog = new ColorDialog { Color = (System.Drawing.Color)cell.Value })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        cell.Value = dialog.Color;
                    }
                }
            }
            else if (type == typeof(byte[]))
            {
                using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files|*.*" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        cell.Value = System.IO.File.ReadAllBytes(dialog.FileName);
                    }
                }
            }
        }
    }
}
