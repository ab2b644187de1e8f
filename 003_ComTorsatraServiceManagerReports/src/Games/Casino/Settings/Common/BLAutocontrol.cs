/*
 * Holds the bank amounts and the controlled flag for a game's automatic control, and moves them
 * between this object and a TAutocontrol transport. Money values pass through TLConverter in both
 * directions.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLAutocontrol : ITransportable<TAutocontrol>
    {
        private Money bankAvailableAmount;
        /// <summary>
        /// Set only in the constructors and exposed without a setter, so this amount changes only
        /// by loading a new transport.
        /// </summary>
        private readonly Money bankReservedAmount;
        private bool controlled;

        /// <summary>
        /// A new instance starts with both amounts at zero and control switched on.
        /// </summary>
        public BLAutocontrol() {
            bankAvailableAmount = Money.ZERO;
            bankReservedAmount = Money.ZERO;

            controlled = true;
        }

        public BLAutocontrol(TAutocontrol autocontrol) {
            bankAvailableAmount = TLConverter.GetMoney(autocontrol.bankAvailableAmount, false);
            bankReservedAmount = TLConverter.GetMoney(autocontrol.bankReservedAmount, false);

            controlled = autocontrol.controlled;
        }


        public Money BankAvailableAmount
        {
            get { return bankAvailableAmount; }
            set { bankAvailableAmount = value; }
        }

        public Money BankReservedAmount
        {
            get { return bankReservedAmount; }
        }

        public bool Controlled
        {
            get { return controlled; }
            set { controlled = value; }
        }

        /// <summary>
        /// Copies all three values into a new transport, so loading that transport through the
        /// other constructor gives back the same state.
        /// </summary>
        public TAutocontrol CreateTransport() {
            return new TAutocontrol {
                                        bankAvailableAmount = TLConverter.PrepareMoney(bankAvailableAmount),
                                        bankReservedAmount = TLConverter.PrepareMoney(bankReservedAmount),
                                        controlled = controlled                                        
                                    };
        }
    }
}
