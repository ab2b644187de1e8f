using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Single
{
    /// <summary>
    /// The drop-down of a search box (a popup container editor) that lists the objects found and
    /// shows the one picked in the box.
    /// </summary>
    internal abstract class FindSingleObjectView<T>
    {
        private readonly List<string> htmlColumns = new List<string>();

        protected FindSingleObjectView(PopupContainerEdit popupContainerEdit)
        {
            Editor = popupContainerEdit;
            ResultContent = new FindSingleObjectResultContent();
        }

        protected PopupContainerEdit Editor { get; }

        /// <summary>
        /// The list of the objects found, shown in the drop-down.
        /// </summary>
        protected FindSingleObjectResultContent ResultContent { get; }

        /// <summary>
        /// The properties of the rows shown as rich text, in order.
        /// </summary>
        public IReadOnlyList<string> HtmlColumns => htmlColumns;

        public T Selected { get; private set; }

        /// <summary>
        /// Picks a found object and shows it in the search box.
        /// </summary>
        public void Select(T selected)
        {
            Selected = selected;
            Editor.Text = selected == null ? string.Empty : SelectedToString(selected);
        }

        /// <summary>
        /// The smallest size of the drop-down.
        /// </summary>
        public Size MinPopupSize => GetPopupFormMinSize();

        protected void AddHtmlColumn(string propertyName)
        {
            htmlColumns.Add(propertyName);
        }

        protected virtual Size GetPopupFormMinSize()
        {
            return ResultContent.PopupControl.Size;
        }

        protected abstract string SelectedToString(T selected);
    }

    /// <summary>
    /// The content of a search drop-down: the control the found rows are listed in.
    /// </summary>
    internal class FindSingleObjectResultContent
    {
        public Control PopupControl { get; } = new Panel { Size = new Size(400, 300) };
    }
}
