/*
 * Chooses the view model that shows one property's value on a card, based on the property's inner
 * type and its descriptor flags. Create builds editable values: time spans, image data, memo text
 * and secure passwords get their own view models, and everything else goes to the wrapped general
 * factory. CreateReadOnly builds display-only values from the same inputs plus the report object
 * and session. Each method checks its cases in a fixed order, and the first match wins.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Image;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Memo;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Password;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.ReadOnly.Image;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Sparkline;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.TimeSpanEdit;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value
{
    public class CardLayoutItemValueViewModelFactory
    {
        /// <summary>
        /// Create hands a property to this general factory when none of the card-specific cases
        /// match.
        /// </summary>
        private readonly LayoutItemValueViewModelFactory layoutItemValueViewModelFactory;

        public CardLayoutItemValueViewModelFactory(LayoutItemValueViewModelFactory layoutItemValueViewModelFactory)
        {
            this.layoutItemValueViewModelFactory = layoutItemValueViewModelFactory;
        }

        /// <summary>
        /// Checks run in order and the first match returns, so a TimeSpan flagged as memo still
        /// gets the time span editor. Only the fallback factory uses value and server. validityData
        /// goes to that factory and to the memo view models.
        /// </summary>
        public ILayoutItemValueViewModel Create(DescWrapper propDescWrapper, IPropertyDescriptor propertyDescriptor,
            object value, IServer server, ValidityData validityData)
        {
            var propertyType = propDescWrapper.GetInnerProperty();

            if (propertyType == typeof(TimeSpan))
            {
                return new TimeSpanLayoutItemValueViewModel(CreateTimeSpanFormatProvider(propDescWrapper));
            }

            if (propertyType.IsImageData())
            {
                return new ImageLayoutItemValueViewModel();
            }

            if (propDescWrapper.IsShowAsMemo)
            {
                return new MemoStringLayoutItemValueViewModel(validityData, propDescWrapper);
            }

            // With a null descriptor this check is skipped. A memo flag on the descriptor view
            // model has the same effect as IsShowAsMemo on the wrapper.
            if (propertyDescriptor != null)
            {
                var propertyDescriptorViewModel = new PropertyDescriptorViewModel(propDescWrapper, propertyDescriptor);
                if (propertyDescriptorViewModel.IsMemo)
                {
                    return new MemoStringLayoutItemValueViewModel(validityData, propDescWrapper);
                }
            }
            
            // This check comes after the memo checks, so a property flagged both memo and secure
            // password ends up as memo.
            if(propDescWrapper.IsSecurePassword())
            {
                return new PasswordLayoutItemValueViewModel();
            }

            return layoutItemValueViewModelFactory.Create(propDescWrapper, value, server, validityData);
        }

        /// <summary>
        /// Static, so the wrapped factory is never used here. Any type assignable to IReadOnlyList
        /// of byte is shown as an image, which Create does not do.
        /// </summary>
        public static ILayoutItemValueViewModel CreateReadOnly(DescWrapper propDescWrapper,
            IPropertyDescriptor propertyDescriptor, BLBase reportObject,
            IObjectPropertiesDescriptor objectPropertiesDescriptor, ISessionEnvironment sessionEnvironment)
        {
            var propertyType = propDescWrapper.GetInnerProperty();

            if (
                propertyType.IsImageData() ||
                typeof(IReadOnlyList<byte>).IsAssignableFrom(propertyType))
            {
                return new ReadOnlyImageLayoutItemValueViewModel();
            }

            // Stays null when no descriptor is given. The money, time span, date and mask view
            // models below still receive it.
            PropertyDescriptorViewModel propertyDescriptorViewModel = null;
            if (propertyDescriptor != null)
            {
                propertyDescriptorViewModel = CreatePropertyDescriptorViewModel(propDescWrapper, propertyDescriptor);
                // A formatter or template takes precedence over every type-based case below,
                // including bool and DateTime.
                if (propertyDescriptorViewModel.IsValueFormatter || propertyDescriptorViewModel.IsValueTemplate)
                {
                    return new ReadOnlyLayoutItemValueViewModel(propertyDescriptorViewModel, reportObject,
                        objectPropertiesDescriptor, sessionEnvironment);
                }
            }

            if (propertyType == typeof(bool))
            {
                return new BoolLayoutItemValueViewModel(propDescWrapper.RightText);
            }

            // Money takes the session's format provider through the four-argument constructor.
            // TimeSpan passes its own provider instead.
            if (typeof(IMoney).IsAssignableFrom(propertyType))
            {
                return new FormatProviderLayoutItemValueViewModel(propertyDescriptorViewModel, reportObject,
                    objectPropertiesDescriptor, sessionEnvironment);
            }

            if (propertyType == typeof(TimeSpan))
            {
                return new FormatProviderLayoutItemValueViewModel(propertyDescriptorViewModel, reportObject,
                    objectPropertiesDescriptor, sessionEnvironment, CreateTimeSpanFormatProvider(propDescWrapper));
            }
            
            if (propertyType == typeof(DateTime))
            {
                return new DateTimeReadOnlyLayoutItemValueViewModel(propDescWrapper, propertyDescriptorViewModel, reportObject,
                    objectPropertiesDescriptor, sessionEnvironment);
            }

            if(propDescWrapper.IsSecurePassword())
            {
                return new PasswordLayoutItemValueViewModel();
            }

            // Sparkline is decided by the raw descriptor, and only when no earlier case matched.
            if (propertyDescriptor != null && propertyDescriptor.IsSparkline)
            {
                return new SparklineLayoutItemValueViewModel();
            }

            return new MaskLayoutItemValueViewModel(propDescWrapper, propertyDescriptorViewModel, reportObject,
                objectPropertiesDescriptor, sessionEnvironment);
        }

        static PropertyDescriptorViewModel CreatePropertyDescriptorViewModel(DescWrapper propDescWrapper, IPropertyDescriptor propertyDescriptor)
        {
            return new PropertyDescriptorViewModel(propDescWrapper, propertyDescriptor);
        }

        /// <summary>
        /// Both paths use this, so editable and read-only time spans follow the same
        /// IsOldTimeSpanFormat flag.
        /// </summary>
        static TimeSpanFormatProvider CreateTimeSpanFormatProvider(DescWrapper propDescWrapper)
        {
            return new TimeSpanFormatProvider(propDescWrapper.IsOldTimeSpanFormat);
        }
    }
}
