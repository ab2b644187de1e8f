/*
 * One editable row of the fixed payout grid: its position number, an optional ticket type and a
 * buy-in count. The row counts as valid when it has a ticket type or a nonzero buy-in; each setter
 * revalidates the other property so the error appears and clears on both cells together.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.View
{
    public class FixedPayoutStructureItemViewModel : BaseValidateViewModel
    {
        private int number;
        private PayoutTicketType? payoutTicketType;
        private int buyIns;

        public int Number
        {
            get { return number; }
            set { SetPropertyValue(ref number, value); }
        }

        public PayoutTicketType? PayoutTicketType
        {
            get { return payoutTicketType; }
            set
            {
                // Validating BuyIns here clears its stale error once a ticket type is chosen.
                if (SetPropertyValue(ref payoutTicketType, value))
                {
                    Validate(nameof(BuyIns));
                }
            }
        }

        public int BuyIns
        {
            get { return buyIns; }
            set
            {
                if (SetPropertyValue(ref buyIns, value))
                {
                    Validate(nameof(PayoutTicketType));
                }
            }
        }

        /// <summary>
        /// The property name is exposed as a string so the view can find this column in paste error
        /// text.
        /// </summary>
        public static string PayoutTicketTypeName => nameof(PayoutTicketType);

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(BuyIns) || propertyName == nameof(PayoutTicketType))
            {
                // For example, no ticket type with buy-in 0 gives the error, while no ticket type
                // with buy-in 5 passes.
                if (!PayoutTicketType.HasValue && BuyIns == 0)
                {
                    yield return new ValidationError("Payout Ticket type or Buy-in must be set");
                }
            }
        }
    }
}
