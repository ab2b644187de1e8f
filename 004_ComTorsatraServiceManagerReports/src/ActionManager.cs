using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The actions of the program, one instance per action type, and the save and open-explorer
    /// actions of cards and links.
    /// </summary>
    public class ActionManager
    {
        private readonly Dictionary<Type, IAction> actions = new Dictionary<Type, IAction>();

        private ActionManager()
        {
        }

        public static ActionManager Instance { get; } = new ActionManager();

        public SaveAction SaveAction { get; } = new SaveAction();

        public OpenExplorerAction OpenExplorerAction { get; } = new OpenExplorerAction();

        /// <summary>
        /// The one instance of the action type, created on first use through its parameterless
        /// constructor, public or not.
        /// </summary>
        public IAction GetAction(Type actionType)
        {
            lock (actions)
            {
                if (!actions.TryGetValue(actionType, out IAction action))
                {
                    action = (IAction)Activator.CreateInstance(actionType, true);
                    actions.Add(actionType, action);
                }

                return action;
            }
        }
    }
}
