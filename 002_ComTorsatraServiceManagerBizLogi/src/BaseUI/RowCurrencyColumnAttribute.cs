using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// Marks the property that holds the code of the currency the row's money is in, so the
    /// grid shows and totals the row's money by it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RowCurrencyColumnAttribute : Attribute
    {
    }
}
