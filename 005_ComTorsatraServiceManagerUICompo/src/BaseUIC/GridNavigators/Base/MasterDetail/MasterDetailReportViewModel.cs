/*
 * Report view model that hands data loading, filling state, selection, objects and tool items to
 * one main grid view model, and responds to that grid's selection changes through the SetDetails
 * hook. AfterSelectedObject has no storage here and forwards to the grid's event. So Init attaches
 * OnAfterSelectedObject straight to the grid, and Clear detaches it. Each Init needs a matching
 * Clear; a second Init without one would call SetDetails twice per selection change.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.TooItems;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base.MasterDetail
{
    /// <summary>
    /// Вью-модель для мастер-детейл отчетов
    /// </summary>
    /// <remarks>Используется в MasterDetailMultiSubReportView</remarks>
    public class MasterDetailReportViewModel : ReportViewModel, IMultiObjectsReportViewModel, IActionsMenuReportViewModel
    {
        /// <summary>
        /// Вью-модель основного грида
        /// </summary>
        public ReportGridViewModel GridViewModel { get; }

        protected MasterDetailReportViewModel(ReportGridViewModel reportGridViewModel)
        {
            GridViewModel = reportGridViewModel;
        }

        public override void Init()
        {
            // Goes through the forwarding event, so the handler sits on GridViewModel and fires on
            // each selection change the grid raises.
            AfterSelectedObject += OnAfterSelectedObject;
            GridViewModel.Init();
        }

        public override void AddData(IReadOnlyList<BLBase> objects)
        {
            GridViewModel.AddData(objects);
        }

        public override bool IsFilled => GridViewModel.IsFilled;


        public override void ApplyData()
        {
            GridViewModel.ApplyData();
        }

        public override void ClearData()
        {
            GridViewModel.ClearData();
        }

        public override void Clear()
        {
            // Detaches the handler Init attached; both are delegates to the same method on this
            // instance, so they match and are removed.
            AfterSelectedObject -= OnAfterSelectedObject;
            GridViewModel.Clear();
        }

        public event System.EventHandler<ChangeObjectEventArgs> AfterSelectedObject
        {
            // No backing field: subscribers are added straight to the grid's event and get the
            // sender and arguments that the grid raises.
            add => GridViewModel.AfterSelectedObject += value;
            remove => GridViewModel.AfterSelectedObject -= value;
        }

        public IReadOnlyList<BLBase> SelectedObjects => GridViewModel.SelectedObjects;
        public IReadOnlyList<BLBase> GetObjects()
        {
            return GridViewModel.GetObjects();
        }

        private void OnAfterSelectedObject(object sender, ChangeObjectEventArgs e)
        {
            // e.Objects carries the grid's selection after the change.
            SetDetails(e.Objects);
        }
        /// <summary>
        /// Empty by default; subclasses override it to act on the objects selected in the main
        /// grid.
        /// </summary>
        protected virtual void SetDetails(IReadOnlyList<BLBase> selectedObjects)
        {
        }

        /// <summary>
        /// The grid's own collection, so items added through SetToolItems show up here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<BaseToolItemViewModel> ToolItems => GridViewModel.ToolItems;

        /// <summary>
        /// Добавить доп кнопочку
        /// </summary>
        /// <param name="toolItems"></param>
        public void SetToolItems(IReadOnlyList<BaseToolItemViewModel> toolItems)
        {
            GridViewModel.SetToolItems(toolItems);
        }
    }
}
