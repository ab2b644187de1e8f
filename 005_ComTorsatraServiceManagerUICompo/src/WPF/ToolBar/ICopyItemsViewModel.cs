using System.Collections.ObjectModel;

using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar
{
    /// <summary>
    /// A view model whose toolbar offers "copy from": the items to copy from, and the command that
    /// copies the one with the chosen key.
    /// </summary>
    public interface ICopyItemsViewModel<TItem, TKey>
    {
        /// <summary>
        /// The items the rows can be copied from.
        /// </summary>
        ObservableCollection<TItem> CopyItems { get; }

        /// <summary>
        /// Copies the rows of the item whose key is the parameter.
        /// </summary>
        IDelegateCommand CopyItemCommand { get; }
    }
}
