/*
 * Holds the name, wallet and amounts for a general jackpot and reports whether the current amount
 * was edited. The four-argument constructor stores the starting current amount in a read-only
 * field, and CurrentAmountChanged compares the settable property against it.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    public class GeneralJackpotSettings
    {
        private readonly decimal currentAmount; 

        /// <summary>
        /// A null walletId falls back to the session's default wallet; the name is fixed, and both
        /// amounts and the stored baseline stay zero.
        /// </summary>
        public GeneralJackpotSettings(BLBaseGUID walletId, SessionContext context)
        {
            this.Name = "name";
            this.WalletId =  walletId ?? context.SessionData.Options.DefaultWalletId;
        }
        public GeneralJackpotSettings(string name, BLBaseGUID walletId, decimal currentAmount, decimal initialAmount)
        {
            // Rejects null, empty and whitespace-only names before any field is set.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("empty name");
            }

            this.currentAmount = currentAmount;
            this.Name = name;
            this.WalletId = walletId ?? throw new ArgumentNullException("walletId");

            CurrentAmount = currentAmount; 
            InitialAmount = initialAmount; 
        }  
        
        public string Name { get; }
        public BLBaseGUID WalletId { get; }
        public decimal InitialAmount { get; set; }
        public decimal CurrentAmount { get; set; }
        /// <summary>
        /// Example: built with current amount 100 and then set to 120, this is true; set back to
        /// 100, it is false again.
        /// </summary>
        public bool CurrentAmountChanged => currentAmount != CurrentAmount;
    }
}
