/*
 * Builds a grid column's settings from a property wrapper and a property descriptor: caption,
 * description, visibility, sorting, grouping, formatting and type flags. Apart from IsEvenBand,
 * every property is get-only and set in the constructor. Template flags are forwarded to a
 * PropertyDescriptorViewModel made from the same two inputs. The template selectors and the
 * display-text behavior read these values by casting a grid column's DataContext to this type.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Utils;


namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class ColumnViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for IsEvenBand. BandViewModel sets it to true for columns of even bands,
        /// and changes raise notification through SetPropertyValue.
        /// </summary>
        private bool isEvenBand;

        public ColumnViewModel(PropDescWrapper propDescWrapper, IPropertyDescriptor propertyDescriptor, IReadOnlyList<IServer> servers, IFormatProvider formatProvider)
        {
            PropDescWrapper = propDescWrapper;
            PropertyDescriptor = propertyDescriptor;
            FormatProvider = formatProvider;

            // Must be created before IsComparable is computed, because IsValueFormatter reads
            // through it.
            PropertyDescriptorViewModel = new PropertyDescriptorViewModel(propDescWrapper, propertyDescriptor);

            // The inner property type drives the TimeSpan provider and the numeric, money and
            // comparable flags below.
            PropertyType = propDescWrapper.GetInnerProperty();

            // Left null for any other type, so TimeSpanFormatProvider exists only on TimeSpan
            // columns.
            if (PropertyType == typeof(TimeSpan))
            {
                TimeSpanFormatProvider = new TimeSpanFormatProvider(propDescWrapper.IsOldTimeSpanFormat);
            }

            Name = propDescWrapper.Name;
            // Splitter columns take their caption from the splitter name; other columns ask the
            // descriptor, which also gets the server list.
            Caption = propDescWrapper.IsSplitter ? propDescWrapper.SplitterName : propertyDescriptor.GetDisplayText(propDescWrapper, servers);
            Description = propertyDescriptor.GetDescriptionText(propDescWrapper, servers);
            // The "Selection" column is the only one that is not read-only.
            ReadOnly = this.Name != "Selection";
            // Hidden columns are "GuidString", splitters and default-hidden ones.
            Visible = this.Name != "GuidString" && !(propDescWrapper.IsSplitter || propDescWrapper.IsDefaultHidden);
            Sorted = propDescWrapper.AllowSort;
            SortIndex = propDescWrapper.SortIndex;
            SortedByAscending = propDescWrapper.SortedByAscending;
            GroupIndex = propDescWrapper.GroupBy;
            AllowMerge = propDescWrapper.AllowMerge;
            FarAlignment = propDescWrapper.FarAlignment;

            IsNumeric = TypeHelper.IsNumeric(PropertyType);
            IsMoney = typeof(IMoney).IsAssignableFrom(PropertyType);

            // A non-blank display format wins, so at most one of DisplayFormat and EditMask is
            // set. A wrapper that has both keeps only the display format.
            if (!string.IsNullOrWhiteSpace(propDescWrapper.DisplayFormat))
            {
                DisplayFormat = propDescWrapper.DisplayFormat;
            }
            else if (propDescWrapper.HasEditMask)
            {
                EditMask = propDescWrapper.EditMask;
            }

            // The && binds first, so this means (comparable and not value-formatted) or money.
            // Money columns are comparable even with a value formatter, while an int column with a
            // value formatter is not.
            IsComparable = typeof(IComparable).IsAssignableFrom(PropertyType) && !IsValueFormatter || IsMoney;
        }

        #region Members

        public IPropertyDescriptor PropertyDescriptor { get; }

        public PropDescWrapper PropDescWrapper { get; }

        public Type PropertyType { get; }

        public IFormatProvider FormatProvider { get;  }

        public IFormatProvider TimeSpanFormatProvider { get; }

        #endregion

        #region Properties

        public string Name { get; }

        public string Caption { get; }

        public string Description { get; }

        public bool ReadOnly { get; }

        public bool Visible { get; }

        public bool Sorted { get; }

        public int SortIndex { get; }

        public bool? SortedByAscending { get; }

        public int GroupIndex { get; }

        public bool AllowMerge { get; }

        public bool FarAlignment { get; }

        public bool IsEvenBand
        {
            get => isEvenBand;
            set => SetPropertyValue(ref isEvenBand, value);
        }

        public string DisplayFormat { get; }

        public bool IsNumeric { get; }

        public bool IsMoney { get; }

        public EditMaskKeys EditMask { get; }

        public bool IsComparable { get; }

        #endregion

        public PropertyDescriptorViewModel PropertyDescriptorViewModel { get; }

        #region Template Selector

        /// <summary>
        /// These members forward to PropertyDescriptorViewModel on each read, so they are not
        /// stored on the column.
        /// </summary>
        public DataTemplate ValueTemplate => PropertyDescriptorViewModel.ValueTemplate;

        public bool IsValueTemplate => PropertyDescriptorViewModel.IsValueTemplate;

        public DataTemplate ValueDescriptionTemplate => PropertyDescriptorViewModel.ValueDescriptionTemplate;

        public bool IsValueDescriptionTemplate => PropertyDescriptorViewModel.IsValueDescriptionTemplate;

        public bool IsSparkline => PropertyDescriptorViewModel.IsSparkline;

        public bool IsRightIcon => PropertyDescriptorViewModel.IsRightIcon;

        public bool IsValueFormatter => PropertyDescriptorViewModel.IsValueFormatter;

        public bool IsValueDescriptionFormatter => PropertyDescriptorViewModel.IsValueDescriptionFormatter;

        #endregion
    }
}
