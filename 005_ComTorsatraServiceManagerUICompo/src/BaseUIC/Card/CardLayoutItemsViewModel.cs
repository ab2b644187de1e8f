/*
 * Specializes the layout items view model for object cards. It hides the property named Selection,
 * groups items by the ordered category text from the model's property descriptor, and builds card
 * item view models whose captions come from that descriptor. A value editor is read-only when the
 * whole card or the single property is read-only. Read-only editors come from the static
 * CreateReadOnly path on the viewed object, and editable ones come from the injected factory with
 * the current value. Before values reach an item they are unwrapped, and on read-only cards the
 * date-time refresh reapplies formatted or raw values.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card
{
    public class CardLayoutItemsViewModel : LayoutItemsViewModel
    {
        #region Private Fields

        private readonly CardLayoutItemValueViewModelFactory cardLayoutItemValueViewModelFactory;
        private readonly ISessionEnvironment sessionEnvironment;
        #endregion
        #region Constructor

        public CardLayoutItemsViewModel(CardLayoutItemValueViewModelFactory cardLayoutItemValueViewModelFactory, ISessionEnvironment sessionEnvironment)
        {
            this.cardLayoutItemValueViewModelFactory = cardLayoutItemValueViewModelFactory;
            this.sessionEnvironment = sessionEnvironment;
        }
        #endregion
        #region Public Properties

        public bool EnableCopyAndExportData => sessionEnvironment.EnableCopyAndExportData;
        #endregion
        #region Overrides

        protected override bool CheckProperty(DescWrapper propDesc)
        {
            // A property is shown only if both the base check and the name check pass; subclasses
            // can override the string overload to hide further names.
            return base.CheckProperty(propDesc) && CheckProperty(propDesc.Name);
        }

        protected virtual bool CheckProperty(string propertyName)
        {
            return propertyName != "Selection";
        }

        protected override string GetCategoryName(DescWrapper propDesc)
        {
            var propertyDescriptor = GetPropertyDescriptor(propDesc);
            return propertyDescriptor.GetOrderedCategoryText(propDesc, Server);
        }

        private IPropertyDescriptor GetPropertyDescriptor(DescWrapper descWrapper)
        {
            // Yields null when the model has no object properties descriptor, or when that
            // descriptor returns none for the name.
            return model.GetObjectPropertiesDescriptor()?.GetPropertyDescriptor(descWrapper.Name);
        }

        protected override ILayoutItemValueViewModel CreateLayoutItemValueViewModel(DescWrapper propDesc, object value,
            ValidityData validityData)
        {
            // The combined flag picks the factory path and is also stored on the created item,
            // which SetValue later reads to decide image handling.
            var isReadOnly = IsReadOnly || model.IsReadOnlyProperty(propDesc);
            var propertyDescriptor = GetPropertyDescriptor(propDesc);
            var layoutItemValue = isReadOnly
                ? CardLayoutItemValueViewModelFactory.CreateReadOnly(propDesc, propertyDescriptor, (BLBase)ViewedObject, model.GetObjectPropertiesDescriptor(), sessionEnvironment)
                : cardLayoutItemValueViewModelFactory.Create(propDesc, propertyDescriptor, value, Server, validityData);
            layoutItemValue.IsReadOnly = isReadOnly;
            return layoutItemValue;
        }

        protected override void SetValue(ILayoutItemValueViewModel layoutItemValueViewModel, object value)
        {
            // Report values are unwrapped to their inner value for every item. Image data is
            // replaced by its raw content only for read-only items, so editable items still
            // receive the ImageData object.
            if (value is IReportValue reportValue)
            {
                value = reportValue.Value;
            }
            else if (layoutItemValueViewModel.IsReadOnly && value is ImageData imageData)
            {
                value = imageData.Content;
            }
            base.SetValue(layoutItemValueViewModel, value);
        }

        protected override LayoutItemViewModel CreateLayoutItemViewModel(DescWrapper propDesc, ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            var propertyDescriptor = GetPropertyDescriptor(propDesc);
            return CreateLayoutItemViewModel(propDesc, propertyDescriptor, layoutItemValueViewModel);
        }

        protected virtual LayoutItemViewModel CreateLayoutItemViewModel(DescWrapper propDesc, IPropertyDescriptor propertyDescriptor, ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            return new CardLayoutItemViewModel(propDesc, propertyDescriptor, Server, layoutItemValueViewModel);
        }

        protected override void RefreshDateTimes(DescWrapper descWrapper, ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            // Only read-only cards take the custom path. A property with a value formatter gets
            // its formatted value from the descriptor, and a date-time property gets its raw
            // value. Every other property, and every editable card, falls through to the base
            // refresh.
            if (IsReadOnly)
            {
                var propertyDescriptor = GetPropertyDescriptor(descWrapper);
                if (propertyDescriptor?.ValueFormatter != null)
                {
                    var value = propertyDescriptor.GetValue(GetValue(descWrapper), ViewedObject);
                    layoutItemValueViewModel.SetValue(value);
                    return;
                }
                if (descWrapper.GetInnerProperty().IsDateTime())
                {
                    layoutItemValueViewModel.SetValue(GetValue(descWrapper));
                    return;
                }
            }
            base.RefreshDateTimes(descWrapper, layoutItemValueViewModel);
        }

        #endregion
    }
}
