/*
 * Base for reports that show each object through its own child view model. AddData rebuilds one
 * child per object and selects the first one. Changes to SelectedItem raise AfterSelectedObject
 * with the selected child's object, or with empty arguments when nothing is selected. Init and
 * ClearData do nothing here; Clear resets the selection, the children and the object list, and
 * ApplyData re-raises the selection event and re-applies each child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.TooItems;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.SingleObject
{
    public abstract class
        SingleObjectsListReportViewModel<T, V> : ReportViewModel, ISingleObjectReportViewModel,
            IActionsMenuReportViewModel
        where V : BLBase
        where T : SingleObjectReportViewModel<V>
    {
        private ObservableCollection<T> items;
        private List<V> objects;
        private T selectedItem;
        private ObservableCollection<BaseToolItemViewModel> toolItems;

        protected SingleObjectsListReportViewModel()
        {
            items = new ObservableCollection<T>();
            objects = new List<V>();
            toolItems = new ObservableCollection<BaseToolItemViewModel>();
        }

        protected abstract T CreateSingleObjectReportViewModel();

        public ObservableCollection<T> Items
        {
            get => items;
            set => SetPropertyValue(ref items, value, nameof(Items));
        }

        public T SelectedItem
        {
            get => selectedItem;
            set
            {
                // The selection event is raised only when SetPropertyValue reports a change, so
                // setting the same item again stays silent.
                if (SetPropertyValue(ref selectedItem, value, nameof(SelectedItem)))
                {
                    OnSelectedItem();
                }
            }
        }

        public ObservableCollection<BaseToolItemViewModel> ToolItems
        {
            get => toolItems;
            set => SetPropertyValue(ref toolItems, value, nameof(ToolItems));
        }

        public void SetToolItems(IReadOnlyList<BaseToolItemViewModel> toolItems)
        {
            ToolItems.Clear();
            foreach (var toolItem in toolItems)
            {
                ToolItems.Add(toolItem);
            }
        }

        public event EventHandler<ChangeObjectEventArgs> AfterSelectedObject;

        /// <summary>
        /// Empty ChangeObjectEventArgs signal that nothing is selected.
        /// </summary>
        private void OnSelectedItem()
        {
            AfterSelectedObject?.Invoke(this,
                                        selectedItem != null
                                            ? new ChangeObjectEventArgs(selectedItem.Object)
                                            : new ChangeObjectEventArgs());
        }

        public override void Init()
        {
            // do nothing
        }

        /// <summary>
        /// Replaces all content: old children are dropped and each incoming object gets a new child
        /// via CreateSingleObjectReportViewModel and SetData.
        /// </summary>
        public override void AddData(IReadOnlyList<BLBase> objects)
        {
            this.objects.Clear();
            // Cast<V> throws InvalidCastException when an incoming object is not a V.
            this.objects = objects.Cast<V>().ToList();

            Items.Clear();
            foreach (V reportObject in this.objects)
            {
                T reportViewModel = CreateSingleObjectReportViewModel();
                reportViewModel.SetData(reportObject);
                Items.Add(reportViewModel);
            }

            // Selects the first child, or null for an empty input, which raises
            // AfterSelectedObject if the selection changed.
            SelectedItem = Items.FirstOrDefault();
        }

        public override bool IsFilled => Items.Any();

        public override void ApplyData()
        {
            // The event is raised even when the selection is unchanged, so listeners refresh with
            // the current object.
            OnSelectedItem();

            foreach (T itemViewModelReport in Items)
            {
                itemViewModelReport.ApplyData();
            }
        }

        /// <summary>
        /// The list stays as it is; derived classes such as ReportLayoutsListViewModel override
        /// this.
        /// </summary>
        public override void ClearData()
        {
            // do nothing
        }

        public override void Clear()
        {
            // Clearing the selection first raises AfterSelectedObject with empty arguments before
            // the children are removed.
            SelectedItem = null;
            Items.Clear();
            objects.Clear();
        }

        public BLBase Object => SelectedItem?.Object;
    }
}
