/*
 * Supplies the editable value items for a filter object. For a BLBaseFilter it shows only
 * properties in the filter category, and it builds each item through the injected factory together
 * with the current Server. Items that carry a locked state are subscribed and listed as they are
 * created, so that a change on one of them updates the Locked flag of the others and then raises
 * LockedStateItemsChanged. Update copies property values from an object of the same type into the
 * writable items. Reload then resets change tracking, and LoadData and ResetData pass through to
 * the items that support them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Filter
{
  public class FilterLayoutItemsViewModel : LayoutItemsViewModel
  {
    private readonly LayoutItemValueViewModelFactory layoutItemValueViewModelFactory;
    /// <summary>
    /// Filled in CreateItemValueViewModel and emptied only in ClearValueItems; OnLockedStateChanged
    /// walks this list to reach the sibling items.
    /// </summary>
    private readonly List<ILockedStateLayoutItemValueViewModel> lockedStateLayoutItemValueViewModels;

    public event Action<LayoutItemsViewModel, bool> LockedStateItemsChanged;
    
    public FilterLayoutItemsViewModel(LayoutItemValueViewModelFactory layoutItemValueViewModelFactory)
    {
      this.layoutItemValueViewModelFactory = layoutItemValueViewModelFactory;
      lockedStateLayoutItemValueViewModels = new List<ILockedStateLayoutItemValueViewModel>();
    }

    /// <summary>
    /// The locked count is taken once before the loop and may include the sender. If exactly one
    /// item is locked, each other item keeps its lock only when enabled is true. Otherwise each
    /// other item is set to enabled. Example: with three items, two of them locked and enabled
    /// true, the count is 2, so both others become locked.
    /// </summary>
    private void OnLockedStateChanged(ILayoutItemValueViewModel item, Boolean enabled)
    {
      Boolean oneLocked = lockedStateLayoutItemValueViewModels.Count(messageSender => messageSender.Locked) == 1;
      foreach (ILockedStateLayoutItemValueViewModel viewModel in lockedStateLayoutItemValueViewModels)
      {
        // The sender is skipped so that its own new state is left as it is.
        if (viewModel != item)
        {
          viewModel.Locked = oneLocked ? enabled && viewModel.Locked : enabled;
        }
      }
      // Raised only after every sibling has been updated, so handlers see the final states.
      LockedStateItemsChanged?.Invoke(this, enabled);
    }

    /// <summary>
    /// A report filter shows only its filter fields (FilterCategory); its other properties (its
    /// server, paging, the ids it is narrowed to) are no user's fields.
    /// </summary>
    protected override bool CheckProperty(DescWrapper propDesc)
    {
      // A field passes only if the base rule accepts it. For a filter object its CategoryName must
      // also equal the Category of a new FilterCategoryAttribute. Objects of other types use the
      // base rule alone.
      return base.CheckProperty(propDesc) && (!(ViewedObject is BLBaseFilter) || propDesc.CategoryName == new FilterCategoryAttribute().Category);
    }

    protected override ILayoutItemValueViewModel CreateItemValueViewModel(DescWrapper propDesc)
    {
      ILayoutItemValueViewModel itemValueViewModel = base.CreateItemValueViewModel(propDesc);
      // Only items with a locked state are wired up. Other items are returned untouched.
      if (itemValueViewModel is ILockedStateLayoutItemValueViewModel lockedStateLayoutItemValueViewModel)
      {
        lockedStateLayoutItemValueViewModel.LockedStateChanged += OnLockedStateChanged;
        lockedStateLayoutItemValueViewModels.Add(lockedStateLayoutItemValueViewModel);
      }
      return itemValueViewModel;
    }

    protected override ILayoutItemValueViewModel CreateLayoutItemValueViewModel(DescWrapper propDesc, Object value, ValidityData validityData)
    {
      // Passes the view model's Server to the factory along with the descriptor, value and
      // validity data.
      return layoutItemValueViewModelFactory.Create(propDesc, value, Server, validityData);
    }

    protected override void ClearItemValueViewModel(ILayoutItemValueViewModel viewModel)
    {
      if (viewModel is ILockedStateLayoutItemValueViewModel lockedStateLayoutItemValueViewModel)
      {
        // Unsubscribes so that a cleared item can no longer rewrite its siblings' Locked flags. It
        // stays in the list until ClearValueItems runs.
        lockedStateLayoutItemValueViewModel.LockedStateChanged -= OnLockedStateChanged;
      }
      base.ClearItemValueViewModel(viewModel);
    }
    
    protected override void ClearValueItems()
    {
      // Empties the sibling list before the base clears its items, so OnLockedStateChanged no
      // longer reaches any of them.
      lockedStateLayoutItemValueViewModels.Clear();
      base.ClearValueItems();
    }

    public void Update(Object obj)
    {
      // Runs first, before any value is copied from obj.
      model.CheckSameObjectType(obj);
      foreach (KeyValuePair<DescWrapper, ILayoutItemValueViewModel> entry in layoutItemViewModelsDictionary)
      {
        DescWrapper propDesc = entry.Key;
        // Read-only properties are skipped and keep the value the item already shows.
        if (!model.IsReadOnlyProperty(propDesc))
        {
          entry.Value.SetValue(propDesc.GetValue(obj));
        }
      }
    }

    public void Reload(Object obj)
    {
      model.CheckSameObjectType(obj);
      model.OriginalObject = obj;
      Reload();
    }

    public void Reload()
    {
      // With no viewed object, nothing is copied and only the changed-item tracking is cleared.
      Object obj= ViewedObject;
      if (obj != null)
      {
        Update(obj);
      }
      ClearChangedLayoutItemValueViewModels();
    }

    public void LoadData()
    {
      IEnumerable<ILayoutItemValueViewModel> layoutItemViewModels = GetLayoutItemViewModels();
      foreach (ILayoutItemValueViewModel layoutItemViewModel in layoutItemViewModels)
      {
        if (layoutItemViewModel is ILoadDataLayoutItemValueViewModel loadDataLayoutValueViewModel)
        {
          loadDataLayoutValueViewModel.LoadData();
        }
      }
    }

    public void ResetData()
    {
      IEnumerable<ILayoutItemValueViewModel> layoutItemViewModels = GetLayoutItemViewModels();
      foreach (ILayoutItemValueViewModel layoutItemViewModel in layoutItemViewModels)
      {
        if (layoutItemViewModel is IResetDataLayoutItemValueViewModel resetDataLayoutValueViewModel)
        {
          resetDataLayoutValueViewModel.ResetData();
        }
      }
    }
  }
}
