/*
 * Describes one payout table row: a linked range plus a dictionary of values keyed by field name,
 * where the paste code stores each percent under its column's Name. Every set stores the value and
 * raises a property-changed notice under that field name, so bindings to that name refresh.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;

public class FloatPayoutStructureItemViewModel : LinkedRangeItemViewModel
{
    private readonly Dictionary<string, object> customFieldValues;

    public FloatPayoutStructureItemViewModel(bool isHeader = false) 
    {
        IsHeader = isHeader;
        customFieldValues = new Dictionary<string, object>();
    }

    public object GetValue(string fieldName)
    {
        // A missing key yields null, the same as a stored null, so callers cannot tell the two
        // apart.
        customFieldValues.TryGetValue(fieldName, out var value);
        return value;
    }

    public void SetRange(string fieldName, LinkedRange value)
    {
        SetValue(fieldName, value);
    }

    public void SetPercents(string fieldName, decimal? value)
    {
        SetValue(fieldName, value);
    }

    /// <summary>
    /// Fills only a field that is missing or holds a null percent; a stored percent, zero included,
    /// is kept.
    /// </summary>
    public void SetDefaultPercents(string fieldName, decimal value)
    {
        if (GetValue(fieldName) == null)
        {
            SetValue(fieldName, value);
        }
    }

    private void SetValue<T>(string fieldName, T value)
    {
        customFieldValues[fieldName] = value;
        OnPropertyChanged(fieldName);
    }

    /// <summary>
    /// Unlike SetValue, removing a value raises no property-changed notice.
    /// </summary>
    public void RemoveValue(string fieldName)
    {
        if (customFieldValues.ContainsKey(fieldName))
        {
            customFieldValues.Remove(fieldName);
        }
    }

    public bool IsHeader { get; }
}
