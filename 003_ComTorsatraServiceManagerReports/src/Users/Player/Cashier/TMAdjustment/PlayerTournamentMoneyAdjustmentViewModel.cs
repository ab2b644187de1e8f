/*
 * Adjusts tournament money for one or more players. The service gives the players and the wallets,
 * and the first wallet is preselected. Saving sends the entered amount as Money in the chosen
 * wallet. Target lists the players' names, Balance shows how many players there are, and a missing
 * wallet fails validation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Cashier.TMAdjustment
{
    /// <summary>
    /// Tournament money adjustment of one or many players: the amount goes to every player in the
    /// chosen wallet (the first wallet at start).
    /// </summary>
    internal class PlayerTournamentMoneyAdjustmentViewModel : BaseAdjustmentViewModel
    {
        private readonly PlayerTournamentMoneyAdjustmentService service;
        private BLBaseGUID wallet;

        public PlayerTournamentMoneyAdjustmentViewModel(PlayerTournamentMoneyAdjustmentService service)
        {
            this.service = service;
            Wallets = service.Wallets;
            // With no wallets FirstOrDefault leaves the wallet null, so Wallet validation reports
            // "Choose a wallet" until one is picked.
            wallet = Wallets.Keys.FirstOrDefault();
        }

        public override string Caption => "TM adjustment";

        public override string BalanceText => "Players";

        public override string OperationCaption => "Adjust tournament money by";

        /// <summary>
        /// Joins each player's identifying name with commas, for example "a, b, c" for three
        /// players.
        /// </summary>
        public override string Target => string.Join(", ", service.Players.Select(player => player.IdentifyName));

        /// <summary>
        /// Shows the number of players instead of a money balance, for example "3".
        /// </summary>
        public override string Balance => service.Players.Count.ToString();

        public IReadOnlyDictionary<BLBaseGUID, string> Wallets { get; }

        /// <summary>
        /// The wallet of the amount.
        /// </summary>
        public BLBaseGUID Wallet
        {
            get => wallet;
            set => SetPropertyValue(ref wallet, value);
        }

        protected override Task<AsyncCallEventArgs> SaveAdjustment(decimal amount, string comment)
        {
            // The amount and the selected wallet form one Money value, and the comment goes with
            // it to the service.
            return service.Adjust(new Money(amount, Wallet), comment);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only Wallet is checked here; every other property falls through to the base
            // validation.
            if (propertyName == nameof(Wallet))
            {
                return Wallet == null ? new[] { new ValidationError("Choose a wallet") } : Enumerable.Empty<ValidationError>();
            }

            return base.ValidateProperty(propertyName);
        }
    }
}
