namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// How amounts of a kind of money are written: its symbol, on which side and whether spaced,
    /// and a suffix.
    /// </summary>
    public interface IMoneyFormat
    {
        string Symbol { get; }

        bool SymbolPrecedesAmount { get; }

        bool SpaceRequired { get; }

        string Suffix { get; }
    }

    /// <summary>
    /// The format of amounts of one pocket of a wallet.
    /// </summary>
    public class MoneyFormat : IMoneyFormat
    {
        public MoneyFormat(string symbol, bool symbolPrecedesAmount, bool spaceRequired, string suffix)
        {
            Symbol = symbol;
            SymbolPrecedesAmount = symbolPrecedesAmount;
            SpaceRequired = spaceRequired;
            Suffix = suffix;
        }

        public string Symbol { get; }

        public bool SymbolPrecedesAmount { get; }

        public bool SpaceRequired { get; }

        public string Suffix { get; }
    }
}
