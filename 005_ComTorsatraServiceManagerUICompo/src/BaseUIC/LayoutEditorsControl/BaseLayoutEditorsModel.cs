using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl
{
    /// <summary>
    /// The object a layout of editors shows: its properties, their values and which of them may be
    /// edited.
    /// </summary>
    public abstract class BaseLayoutEditorsModel
    {
        private object originalObject;

        protected BaseLayoutEditorsModel(object originalObject)
        {
            this.originalObject = originalObject;
        }

        /// <summary>
        /// The object shown; a new one must be of the same type as the first.
        /// </summary>
        public object OriginalObject
        {
            get => originalObject;
            set
            {
                CheckSameObjectType(value);
                originalObject = value;
            }
        }

        /// <summary>
        /// The server of the object shown (a business object, a view object or a report filter); null
        /// for an object that belongs to no server.
        /// </summary>
        public IServer Server => (OriginalObject as BLBase)?.Server ?? (OriginalObject as IViewObject)?.Server ?? (OriginalObject as BLBaseFilter)?.Server;

        /// <summary>
        /// One wrapper per component model property of the object, in declaration order, displayed by
        /// the features of the object's server; of a view object that lists its properties, just
        /// those, in the list's order.
        /// </summary>
        public virtual IReadOnlyList<DescWrapper> GetPropertyWrappers()
        {
            if (OriginalObject == null)
            {
                return new List<DescWrapper>();
            }

            var wrappers = TypeDescriptor.GetProperties(OriginalObject).Cast<PropertyDescriptor>()
                .Select(propertyDescriptor => new DescWrapper(propertyDescriptor, new[] { Server }));
            return ReflectionManager.OrderByView(wrappers, OriginalObject as IViewObject).ToList();
        }

        public object GetValue(DescWrapper propDesc)
        {
            return propDesc.GetValue(OriginalObject);
        }

        public void SetValue(DescWrapper propDesc, object value)
        {
            propDesc.PropDesc.SetValue(OriginalObject, value);
        }

        /// <summary>
        /// A property without a setter or marked [ReadOnly(true)] is read-only.
        /// </summary>
        public virtual bool IsReadOnlyProperty(DescWrapper propDesc)
        {
            return propDesc.PropDesc.IsReadOnly;
        }

        /// <summary>
        /// The property's input mask, taken from its [RegularExpression]; null when it has none.
        /// </summary>
        public virtual ValidityData GetValidityData(DescWrapper propDesc)
        {
            var regularExpression = (RegularExpressionAttribute)propDesc.PropDesc.Attributes[typeof(RegularExpressionAttribute)];
            return regularExpression == null ? null : new ValidityData(regularExpression.Pattern, true);
        }

        /// <summary>
        /// The descriptor that formats the object's properties; null when its type has none.
        /// </summary>
        public IObjectPropertiesDescriptor GetObjectPropertiesDescriptor()
        {
            if (OriginalObject == null)
            {
                return null;
            }

            return ReflectionManager.GetPropertiesDescriptor(OriginalObject.GetType(), new[] { Server });
        }

        /// <summary>
        /// Throws when obj is not of the shown object's type; any object may replace a null one.
        /// </summary>
        public void CheckSameObjectType(object obj)
        {
            if (originalObject == null || obj == null)
            {
                return;
            }

            if (obj.GetType() != originalObject.GetType())
            {
                throw new TorsatraException($"Object of type {obj.GetType()} cannot replace an object of type {originalObject.GetType()}");
            }
        }
    }
}
