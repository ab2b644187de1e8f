using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Range
{
    /// <summary>
    /// Editor of a range of dates, numbers or money: its From and To. The field keeps the range's own
    /// object, which takes the ends once they differ from those it was loaded with or last gave it (a
    /// field left unset gets a new range of its type once an end is given); an emptied end is open,
    /// one that is not a value of the range's kind throws.
    /// </summary>
    public class RangeLayoutItemValueViewModel : LayoutItemValueViewModel<object>
    {
        private readonly Type type;
        private object range;
        private object from;
        private object to;
        private object givenFrom;
        private object givenTo;

        public RangeLayoutItemValueViewModel(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// Whether the type is one of the ranges: BLDateTimeRange (and the ranges built on it),
        /// BLIntRangeFilter or BLDecimalRange.
        /// </summary>
        public static bool IsRange(Type type)
        {
            return typeof(BLDateTimeRange).IsAssignableFrom(type) || type == typeof(BLIntRangeFilter) || type == typeof(BLDecimalRange);
        }

        public object From
        {
            get => from;
            set
            {
                if (SetPropertyValue(ref from, value))
                {
                    RaiseValueChangedEvent(Equals(from, givenFrom) && Equals(to, givenTo));
                }
            }
        }

        public object To
        {
            get => to;
            set
            {
                if (SetPropertyValue(ref to, value))
                {
                    RaiseValueChangedEvent(Equals(from, givenFrom) && Equals(to, givenTo));
                }
            }
        }

        public override object GetValue()
        {
            if (range == null && (NullableValueLayoutItemValueViewModel.Emptied(from) != null || NullableValueLayoutItemValueViewModel.Emptied(to) != null))
            {
                range = Activator.CreateInstance(type);
            }

            if (range != null && !(Equals(from, givenFrom) && Equals(to, givenTo)))
            {
                SetEnd(nameof(From), from);
                SetEnd(nameof(To), to);
                givenFrom = from;
                givenTo = to;
            }

            return range;
        }

        public override void SetValue(object value)
        {
            range = value;
            givenFrom = value == null ? null : TypeHelper.GetPropertyValue(value.GetType(), nameof(From), value);
            givenTo = value == null ? null : TypeHelper.GetPropertyValue(value.GetType(), nameof(To), value);
            From = givenFrom;
            To = givenTo;
        }

        private void SetEnd(string name, object value)
        {
            var property = range.GetType().GetProperty(name);
            property.SetValue(range, TypeHelper.ChangeType(NullableValueLayoutItemValueViewModel.Emptied(value), property.PropertyType));
        }
    }
}
