using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters
{
    /// <summary>
    /// Sent when the players filter rule of the contest parameters changes.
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
