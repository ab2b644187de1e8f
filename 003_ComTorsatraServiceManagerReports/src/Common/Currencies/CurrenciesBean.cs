using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies
{
    /// <summary>
    /// What the currency parts of an editor share: the operation they are opened for.
    /// </summary>
    public class CurrenciesBean
    {
        public OperationType OperationType { get; set; }
    }
}
