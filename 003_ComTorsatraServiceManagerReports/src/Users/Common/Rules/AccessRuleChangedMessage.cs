using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules
{
    /// <summary>
    /// Sent when the chosen access rule changes (the contest players filter, the windfall
    /// registration rule).
    /// </summary>
    internal class AccessRuleChangedMessage
    {
        public AccessRuleChangedMessage(BLBaseGUID ruleId)
        {
            RuleId = ruleId;
        }

        /// <summary>
        /// The chosen rule; null for none.
        /// </summary>
        public BLBaseGUID RuleId { get; }
    }
}
