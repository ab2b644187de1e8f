using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules
{
    /// <summary>
    /// An access rule as the rule pickers list it: its id and name.
    /// </summary>
    public class BLAccessRuleItem : BLReportBase
    {
        protected BLAccessRuleItem(TAccessRuleItem transport, IServer server)
            : base(transport, server)
        {
            Name = transport.name;
        }

        public string Name { get; }

        public override string GetCaption()
        {
            return "Access rule";
        }
    }
}
