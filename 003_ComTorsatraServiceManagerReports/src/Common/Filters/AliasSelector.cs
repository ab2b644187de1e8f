/*
 * Presents a BLAliasFilterValue as a single-choice selector with three fixed entries. Choosing "Is
 * set" or "Is not set" sets the flag. Any other string becomes the mask. Reading back gives the
 * matching label, the mask, or null. Clone rebuilds the state in a new BLAliasFilterValue, so a
 * clone and its source do not share one value object.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    public class AliasSelector : ICustomItemSingleSelector, ISelectorValue
    {
        private const string CUSTOM_VALUE_ITEM = "Custom value";
        private const string IS_SET_ITEM = "Is set";
        private const string IS_NOT_SET_ITEM = "Is not set";

        private readonly List<string> items = new List<string> { CUSTOM_VALUE_ITEM, IS_SET_ITEM, IS_NOT_SET_ITEM };

        public AliasSelector()
        {
            Value = new BLAliasFilterValue();
        }

        private AliasSelector(AliasSelector selector)
        {
            Value = new BLAliasFilterValue();
            var source = selector.Value;
            // A source with no value gives a clone whose value is empty.
            if (source == null)
            {
                return;
            }

            // The flag is checked first. Because SetIsSet and SetMask clear each other, at most
            // one of them is present anyway.
            if (source.AliasIsSet.HasValue)
            {
                Value.SetIsSet(source.AliasIsSet.Value);
            }
            else if (source.AliasMask != null)
            {
                Value.SetMask(source.AliasMask);
            }
        }

        public BLAliasFilterValue Value { get; private set; }

        public object Clone()
        {
            return new AliasSelector(this);
        }
        
        IReadOnlyList<object> ICustomItemSingleSelector.Items => items;

        object ICustomItemSingleSelector.CustomItem => CUSTOM_VALUE_ITEM;

        object ICustomItemSingleSelector.SelectedValue
        {
            get => GetValue();
            // A non-string value throws InvalidCastException. Null passes the cast and reaches the
            // default branch.
            set => SetValue((string)value);
        }

        private void SetValue(string value)
        {
            switch (value)
            {
                case IS_SET_ITEM:
                    Value.SetIsSet(true);
                    return;
                case IS_NOT_SET_ITEM:
                    Value.SetIsSet(false);
                    return;
                default:
                    // For example, "abc" stores mask "abc" and clears the flag. A null value
                    // clears both, leaving the filter unset.
                    Value.SetMask(value);
                    return;
            }
        }

        private string GetValue()
        {
            if (Value.AliasIsSet.HasValue)
            {
                return Value.AliasIsSet.Value 
                    ? IS_SET_ITEM
                    : IS_NOT_SET_ITEM;
            }

            // A mask that is only whitespace is stored but reads back as null.
            return !string.IsNullOrWhiteSpace(Value.AliasMask) 
                ? Value.AliasMask 
                : (string)null;
        }

        object ISelectorValue.Object
        {
            get => Value;
            // The assignment must be a BLAliasFilterValue, or the cast throws.
            set => Value = (BLAliasFilterValue)value;
        }
    }
}
