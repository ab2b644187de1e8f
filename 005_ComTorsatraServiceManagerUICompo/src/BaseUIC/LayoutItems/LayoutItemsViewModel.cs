/*
 * Builds and tracks the editable layout for one object's properties. LoadObject takes a model and
 * keeps the browsable, displayed property descriptors. It sorts them by category order and turns
 * each category into a group entry in Items, or into loose entries when the category name is
 * empty. Every property gets a value view model, created by the subclass and stored by descriptor.
 * Editable values report edits through ValueChanged, which this class tallies into IsChanged and
 * re-raises as ValuesChanged. Update writes the values back into the model, Save also clears the
 * change marks, and day or time-offset changes refresh date-time range values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Time;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems
{
    public abstract class LayoutItemsViewModel : BaseValidateViewModel, IDisposable
    {
        protected BaseLayoutEditorsModel model;
        /// <summary>
        /// One value view model per displayed descriptor. It is filled while Items is built and
        /// emptied by ClearValueItems, so it always mirrors the current model.
        /// </summary>
        protected readonly IDictionary<DescWrapper, ILayoutItemValueViewModel> layoutItemViewModelsDictionary;
        /// <summary>
        /// Value view models whose value currently differs from its initial one. Each appears at
        /// most once, and only editable values are ever added.
        /// </summary>
        private readonly List<ILayoutItemValueViewModel> changedLayoutItemValueViewModels;

        protected LayoutItemsViewModel()
        {
            layoutItemViewModelsDictionary = new Dictionary<DescWrapper, ILayoutItemValueViewModel>();
            changedLayoutItemValueViewModels = new List<ILayoutItemValueViewModel>();
            Items = new ObservableCollection<BaseLayoutItemViewModel>();
            // These singleton subscriptions keep the instance reachable until Dispose removes
            // them.
            TimeZoneManager.Instance.OnTimeOffsetChanged += OnTimeOffsetChanged;
            SystemClock.Instance.DayChanged += OnTimeChanged;
        }

        public ObservableCollection<BaseLayoutItemViewModel> Items { get; }

        protected IServer Server => model.Server;

        protected object GetValue(DescWrapper propDesc)
        {
            return model.GetValue(propDesc);
        }

        /// <summary>
        /// True while at least one value differs from its initial value.
        /// </summary>
        public bool IsChanged => changedLayoutItemValueViewModels.Any();

        public object ViewedObject => model?.OriginalObject;

        /// <summary>
        /// Replaces any earlier content first, so repeated loads never mix properties of two
        /// objects. If the model is null, or has no original object, Items stays empty.
        /// </summary>
        public void LoadObject(BaseLayoutEditorsModel obj)
        {
            ClearItems();

            model = obj;

            if (ViewedObject == null)
            {
                return;
            }

            AddItems();
        }

        private void AddItems()
        {
            // LINQ GroupBy keeps the order in which keys first appear after the stable sort.
            // Example: input (2, "Net"), (1, "General"), (1, "") gives the groups "General", "",
            // "Net".
            var propertyWrappers = model.GetPropertyWrappers()
                .Where(CheckProperty)
                .OrderBy(propDesc => propDesc.CategoryOrder)
                .GroupBy(GetCategoryName);

            // Counts only captioned groups, because loose entries continue before the increment.
            var groupIndex = 0;

            foreach (var categoryGroup in propertyWrappers)
            {
                var caption = categoryGroup.Key;

                // Properties without a category name go straight into Items as loose rows, at the
                // position of their group.
                if (string.IsNullOrEmpty(caption))
                {
                    foreach (var propDesc in categoryGroup)
                    {
                        Items.Add(CreateLayoutItemViewModel(propDesc));
                    }
                    continue;
                }
                
                WebDocPage webDocPage = null;

                // Only the first captioned group gets the viewed object's help page, and only if
                // the object implements IContextHelp.
                if (groupIndex == 0)
                {
                    webDocPage = GetWebDocPage();
                }

                // A URL object is built for every group, but a group uses it only when it also has
                // a help page.
                var groupView = new GroupLayoutItemViewModel(caption, webDocPage, new WebDocPageUrl(Server.Url));

                foreach (var propDesc in categoryGroup)
                {
                    groupView.Items.Add(CreateLayoutItemViewModel(propDesc));
                }

                Items.Add(groupView);

                groupIndex++;
            }
        }

        /// <summary>
        /// Subclasses can narrow or widen which descriptors become rows.
        /// </summary>
        protected virtual bool CheckProperty(DescWrapper propDesc)
        {
            return propDesc.IsBrowsable && propDesc.IsDisplayed;
        }

        /// <summary>
        /// Overriding this regroups rows. Sorting still uses CategoryOrder, so groups follow the
        /// first sorted member of each key.
        /// </summary>
        protected virtual string GetCategoryName(DescWrapper propDesc)
        {
            return propDesc.CategoryName;
        }

        /// <summary>
        /// The bool is the current IsChanged value.
        /// </summary>
        public event Action<LayoutItemsViewModel, bool> ValuesChanged;

        private void RaiseValuesChanged(bool changed)
        {
            ValuesChanged?.Invoke(this, changed);
        }

        protected void ClearChangedLayoutItemValueViewModels()
        {
            changedLayoutItemValueViewModels.Clear();
            RaiseValuesChanged(false);
        }

        protected ICollection<ILayoutItemValueViewModel> GetLayoutItemViewModels()
        {
            return layoutItemViewModelsDictionary.Values;
        }

        /// <summary>
        /// Runs on a day change and on a time-offset change, for every stored value.
        /// </summary>
        private void OnTimeChanged()
        {
            foreach (var keyValue in layoutItemViewModelsDictionary)
            {
                RefreshDateTimes(keyValue.Key, keyValue.Value);
            }
        }

        /// <summary>
        /// Only properties whose inner property is a date-time range are refreshed. RefreshValue
        /// re-applies the value's own current value so the subclass can recompute it.
        /// </summary>
        protected virtual void RefreshDateTimes(DescWrapper descWrapper, ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            // A range the user changed keeps what was typed until Save clears its mark.
            if (descWrapper.GetInnerProperty().IsDateTimeRange() && !changedLayoutItemValueViewModels.Contains(layoutItemValueViewModel))
            {
                layoutItemValueViewModel.RefreshValue();
            }
        }

        /// <summary>
        /// Change marks are dropped first, raising ValuesChanged(false). Then each value is
        /// unhooked and disposed, and finally the map is emptied.
        /// </summary>
        protected virtual void ClearValueItems()
        {
            ClearChangedLayoutItemValueViewModels();

            foreach (var layoutItemValueViewModel in GetLayoutItemViewModels())
            {
                ClearItemValueViewModel(layoutItemValueViewModel);
            }

            layoutItemViewModelsDictionary.Clear();
        }

        private void ClearItems()
        {
            ClearValueItems();

            Items.Clear();
        }

        /// <summary>
        /// Unsubscribes under the same IsReadOnly test used when subscribing, so IsReadOnly has to
        /// stay unchanged for the handler to be removed.
        /// </summary>
        protected virtual void ClearItemValueViewModel(ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            if (!layoutItemValueViewModel.IsReadOnly)
            {
                layoutItemValueViewModel.ValueChanged -= OnValueChanged;
            }

            if (layoutItemValueViewModel is IDisposable disposableValueViewModel)
            {
                disposableValueViewModel.Dispose();
            }
        }

        protected abstract ILayoutItemValueViewModel CreateLayoutItemValueViewModel(DescWrapper propDesc,
            object value, ValidityData validityData);

        protected virtual LayoutItemViewModel CreateLayoutItemViewModel(DescWrapper propDesc, ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            return new LayoutItemViewModel(propDesc, layoutItemValueViewModel);
        }

        private LayoutItemViewModel CreateLayoutItemViewModel(DescWrapper propDesc)
        {
            var layoutItemValue = CreateItemValueViewModel(propDesc);

            // Dictionary.Add throws when two descriptors compare equal, which aborts the build.
            layoutItemViewModelsDictionary.Add(propDesc, layoutItemValue);

            return CreateLayoutItemViewModel(propDesc, layoutItemValue);
        }

        protected virtual ILayoutItemValueViewModel CreateItemValueViewModel(DescWrapper propDesc)
        {
            // The raw value is read once, then passed both to the factory and to SetValue.
            var value = GetValue(propDesc);

            var validityData = model.GetValidityData(propDesc);

            var layoutItemValue = CreateLayoutItemValueViewModel(propDesc, value, validityData);

            SetValue(layoutItemValue, value);

            // Read-only values are never hooked, so they can never mark the form as changed.
            if (!layoutItemValue.IsReadOnly)
            {
                layoutItemValue.ValueChanged += OnValueChanged;
            }

            return layoutItemValue;
        }

        protected virtual void SetValue(ILayoutItemValueViewModel layoutItemValueViewModel, object value)
        {
            layoutItemValueViewModel.SetValue(value);
        }

        private WebDocPage GetWebDocPage()
        {
            return (ViewedObject as IContextHelp)?.WebDocPage;
        }

        /// <summary>
        /// Writes every editable stored value back to the model, not only the changed ones,
        /// converting each to the property type first. It leaves the change marks untouched.
        /// </summary>
        public void Update()
        {
            foreach (var keyValue in layoutItemViewModelsDictionary)
            {
                var propDesc = keyValue.Key;

                if (model.IsReadOnlyProperty(propDesc))
                {
                    continue;
                }

                var value = TypeHelper.ChangeType(keyValue.Value.GetValue(), propDesc.PropertyType);

                model.SetValue(propDesc, value);
            }
        }

        /// <summary>
        /// Marks are cleared only after all values have been written back.
        /// </summary>
        public void Save()
        {
            Update();
            ClearChangedLayoutItemValueViewModels();
        }

        /// <summary>
        /// Trace: A and B change, giving {A, B} and true. A reverts, giving {B} and true. B
        /// reverts, giving {} and false. A later revert with an empty list raises nothing.
        /// </summary>
        private void OnValueChanged(ILayoutItemValueViewModel layoutItemValueViewModel, bool changed)
        {
            if (changed)
            {
                if (!changedLayoutItemValueViewModels.Contains(layoutItemValueViewModel))
                {
                    changedLayoutItemValueViewModels.Add(layoutItemValueViewModel);
                }
            }
            else if (changedLayoutItemValueViewModels.Any())
            {
                // A revert from an item that was never marked still raises the current state.
                if (changedLayoutItemValueViewModels.Contains(layoutItemValueViewModel))
                {
                    changedLayoutItemValueViewModels.Remove(layoutItemValueViewModel);
                }
            }
            else
            {
                return;
            }

            RaiseValuesChanged(IsChanged);
        }

        private void OnTimeOffsetChanged(object sender, EventArgs e)
        {
            OnTimeChanged();
        }

        /// <summary>
        /// Detaches from both singletons and releases every value view model and row.
        /// </summary>
        public void Dispose()
        {
            TimeZoneManager.Instance.OnTimeOffsetChanged -= OnTimeOffsetChanged;
            SystemClock.Instance.DayChanged -= OnTimeChanged;
            ClearItems();
        }
    }
}
