using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments
{
    /// <summary>
    /// Adjusts the amount of one object of a server (a jackpot, a balance): what it is, its
    /// current amount, and how the adjustment is sent, which the subclass gives.
    /// </summary>
    internal abstract class BaseEntityAdjustmentService
    {
        protected readonly BLBaseGUID entityId;
        protected readonly IServer server;
        protected ValidityData currencyMask;

        protected BaseEntityAdjustmentService(BLBaseGUID entityId, string name, string face, Money currentAmount, IServer server)
        {
            this.entityId = entityId;
            this.server = server;
            Name = name;
            Face = face;
            CurrentAmount = currentAmount;
        }

        public string Name { get; }

        public string Face { get; }

        public Money CurrentAmount { get; }

        /// <summary>
        /// The input mask of the amount.
        /// </summary>
        public ValidityData CurrencyMask => currencyMask;

        /// <summary>
        /// The current amount as the server formats it.
        /// </summary>
        public string FormattedCurrentAmount
        {
            get
            {
                var code = SessionDataCache.Instance[server].GetWalletCurrencyCode(CurrentAmount.WalletId);
                return new Money(CurrentAmount.Value).ToString() + (code == null ? string.Empty : " " + code);
            }
        }

        /// <summary>
        /// Sends the adjustment of the amount, in the wallet of the current amount.
        /// </summary>
        public Task<AsyncCallEventArgs> Save(decimal amount, string comment)
        {
            return GetSaveTask(new Money(amount, CurrentAmount.WalletId), comment);
        }

        protected abstract Task<AsyncCallEventArgs> GetSaveTask(Money amount, string comment);
    }
}
