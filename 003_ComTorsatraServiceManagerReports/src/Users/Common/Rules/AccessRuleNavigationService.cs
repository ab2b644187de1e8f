using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules
{
    /// <summary>
    /// What a rule picker's create, edit and view buttons open, and whether each is allowed.
    /// </summary>
    public abstract class AccessRuleNavigationService
    {
        public bool CreateEnabled { get; protected set; }

        public bool ViewEnabled { get; protected set; }

        public bool EditEnabled { get; protected set; }

        /// <summary>
        /// Opens a new rule; onCreate gets whether it was saved and the saved rule.
        /// </summary>
        public abstract void Add(Action<bool, BLAccessRuleItem> onCreate);

        public abstract void Edit(BLBaseGUID ruleId, Action<bool, BLAccessRuleItem> onSave);

        public abstract void View(BLBaseGUID ruleId);
    }

    /// <summary>
    /// Navigation for the players' rules of the given access areas. The access rule editor is not
    /// in this build, so its buttons stay off and opening throws.
    /// </summary>
    public class PlayerAccessRuleNavigationService : AccessRuleNavigationService
    {
        public PlayerAccessRuleNavigationService(IServer server, BLBaseGUID[] accessAreas, object parameters)
        {
            Server = server;
            AccessAreas = accessAreas;
        }

        public IServer Server { get; }

        public BLBaseGUID[] AccessAreas { get; }

        public override void Add(Action<bool, BLAccessRuleItem> onCreate)
        {
            throw new NotSupportedException("The access rule editor is not in this build.");
        }

        public override void Edit(BLBaseGUID ruleId, Action<bool, BLAccessRuleItem> onSave)
        {
            throw new NotSupportedException("The access rule editor is not in this build.");
        }

        public override void View(BLBaseGUID ruleId)
        {
            throw new NotSupportedException("The access rule editor is not in this build.");
        }
    }
}
