using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// One property of a business object as reports, cards and filters show it: its caption, category,
    /// mask and format, read from the property's attributes.
    /// </summary>
    public class DescWrapper
    {
        private readonly IReadOnlyList<IServer> servers;

        /// <summary>
        /// The servers decide whether a property marked [Feature] or [FeatureNot] is displayed; none
        /// given is no server.
        /// </summary>
        public DescWrapper(PropertyDescriptor propDesc, IReadOnlyList<IServer> servers = null)
        {
            PropDesc = propDesc ?? throw new ArgumentNullException(nameof(propDesc));
            this.servers = servers;
        }

        /// <summary>
        /// The wrapped descriptor.
        /// </summary>
        public PropertyDescriptor PropDesc { get; }

        public string Name => PropDesc.Name;

        public Type PropertyType => PropDesc.PropertyType;

        /// <summary>
        /// The DisplayText caption, or the descriptor's display name.
        /// </summary>
        public string DisplayName => GetAttribute<DisplayTextAttribute>()?.Text ?? PropDesc.DisplayName;

        public bool HasDescriptionText => !string.IsNullOrEmpty(DescriptionText);

        /// <summary>
        /// The DescriptionText hint, or the descriptor's description.
        /// </summary>
        public string DescriptionText => GetAttribute<DescriptionTextAttribute>()?.Text ?? NullIfEmpty(PropDesc.Description);

        /// <summary>
        /// The category named by the property's category attribute; null when it has none.
        /// </summary>
        public string CategoryName => GetAttribute<CategoryAttribute>()?.Category;

        /// <summary>
        /// The place of the category among the object's categories; 0 without OrderedCategory.
        /// </summary>
        public int CategoryOrder => GetAttribute<OrderedCategoryAttribute>()?.Order ?? 0;

        public bool IsBrowsable => PropDesc.IsBrowsable;

        /// <summary>
        /// Whether the property is shown at all: only where the servers' licensed features allow it.
        /// </summary>
        public bool IsDisplayed => ReflectionManager.IsDisplayed(PropDesc, servers);

        public bool IsShowAsMemo => GetAttribute<MemoStringAttribute>() != null;

        /// <summary>
        /// Text shown right of a check box; none by default.
        /// </summary>
        public string RightText => null;

        /// <summary>
        /// Whether durations use the old text format; the new one by default.
        /// </summary>
        public bool IsOldTimeSpanFormat => false;

        public string DisplayFormat => GetAttribute<DisplayFormatStringAttribute>()?.Format;

        public bool HasEditMask => GetAttribute<EditMaskStringAttribute>() != null;

        /// <summary>
        /// The property's edit mask; only meaningful when HasEditMask is true.
        /// </summary>
        public EditMaskKeys EditMask => GetAttribute<EditMaskStringAttribute>()?.EditMask ?? default(EditMaskKeys);

        /// <summary>
        /// The property's value on obj; null for a null object.
        /// </summary>
        public object GetValue(object obj)
        {
            return obj == null ? null : PropDesc.GetValue(obj);
        }

        /// <summary>
        /// The property type without Nullable.
        /// </summary>
        public Type GetInnerProperty()
        {
            return GetInnerType(PropertyType);
        }

        /// <summary>
        /// The type without Nullable: int? gives int, string gives string.
        /// </summary>
        public static Type GetInnerType(Type type)
        {
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        /// <summary>
        /// The property's own attribute of that type; null when it has none (no default instance).
        /// </summary>
        protected T GetAttribute<T>() where T : Attribute
        {
            return PropDesc.Attributes.OfType<T>().FirstOrDefault();
        }

        private static string NullIfEmpty(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
