/*
 * Holds one jackpot's own amounts and name, and forwards most of its settings properties to a
 * CasinoJackpotSettings object that is shared by reference. Setters that call SetChanged raise a
 * sticky Changed flag the first time a value differs, and it stays raised until ResetChanged.
 * BLJackpots reads that flag to choose which jackpots go back to the server.
 */
using Com.Torsatra.ServiceManager.BizLogic;

using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLJackpotSettings : Jackpot
    {
        private Money currentAmount;

        private Money initialAmount;

        private string name;

        private double jackpotPercent;

        public BLJackpotSettings(BLBaseGUID id, BLBaseGUID walletId, CasinoJackpotSettings settings)
            : base(id)
        {
            WalletId = walletId;
            Settings = settings;
        }

        public Money CurrentAmount
        {
            get { return currentAmount; }
            set
            {
                // Changed stays true once set, but CurrentAmountChanged below is recomputed on
                // every set and compares only Value, so setting 100, then 200, then 200 again
                // leaves it false while Changed stays true.
                SetChanged(currentAmount, value);
                CurrentAmountChanged = currentAmount.Value != value.Value;
                currentAmount = value;
            }
        }

        public bool CurrentAmountChanged { get; private set; }

        public CasinoJackpotSettings Settings { get; }

        /// <summary>
        /// The setter writes into the GameOwner shared with Settings without calling SetChanged, so
        /// an owner rename alone does not make Changed true.
        /// </summary>
        public string OwnerName
        {
            get { return Settings.GameOwner.Name; }
            set { Settings.GameOwner.Name = value; }
        }

        public Money InitialAmount
        {
            get { return initialAmount; }
            set
            {
                SetChanged(initialAmount, value);
                initialAmount = value;
            }
        }

        /// <summary>
        /// Name and JackpotPercent are plain fields that do not touch Changed, and JackpotPercent
        /// is separate from Settings.Percent.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public double JackpotPercent
        {
            get { return jackpotPercent; }
            set { jackpotPercent = value; }
        }

        public bool Simulated
        {
            get { return Settings.Simulated; }
            set
            {
                SetChanged(Settings.Simulated, value);
                Settings.Simulated = value;
            }
        }

        public Money SimulatedAmount
        {
            get { return Settings.SimulatedAmount; }
            set
            {
                SetChanged(Settings.SimulatedAmount, value);
                Settings.SimulatedAmount = value;
            }
        }

        public decimal SingleIncreaseByBots
        {
            get { return Settings.SingleIncreaseByBots; }
            set
            {
                SetChanged(Settings.SingleIncreaseByBots, value);
                Settings.SingleIncreaseByBots = value;
            }
        }

        public int BotPeriodSeconds { get { return Settings.BotPeriodSeconds; } }

        public Money LowerBoundForBotToHitJackpot
        {
            get { return Settings.LowerBoundForBotToHitJackpot; }
            set
            {
                SetChanged(Settings.LowerBoundForBotToHitJackpot, value);
                Settings.LowerBoundForBotToHitJackpot = value;
            }
        }

        /// <summary>
        /// The fraction kept by CasinoJackpotSettings, for example 0.025 for a 2.5 percent share.
        /// </summary>
        public double Percent { get { return Settings.Percent; } }

        public Money UpperBoundForBotToHitJackpot
        {
            get { return Settings.UpperBoundForBotToHitJackpot; }
            set
            {
                SetChanged(Settings.UpperBoundForBotToHitJackpot, value);
                Settings.UpperBoundForBotToHitJackpot = value;
            }
        }

        public BLBaseGUID WalletId { get; }

        public bool Changed { get; private set; }

        /// <summary>
        /// object.Equals counts two nulls as equal, counts a null against a non-null as changed,
        /// and otherwise uses the first value's own Equals, so boxed bool and decimal values
        /// compare by value.
        /// </summary>
        private void SetChanged(object oldValue, object newValue)
        {
            if (Changed)
                return;
            Changed = !object.Equals(oldValue, newValue);
        }

        /// <summary>
        /// Clears only Changed; CurrentAmountChanged keeps the result of the last CurrentAmount
        /// set.
        /// </summary>
        public void ResetChanged()
        {
            Changed = false;
        }
    }
}
