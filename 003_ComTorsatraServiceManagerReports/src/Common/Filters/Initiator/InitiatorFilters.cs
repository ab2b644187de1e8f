using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator
{
    /// <summary>
    /// The kinds of initiator of a change: an administrator, a player or the system.
    /// </summary>
    public enum InitiatorType
    {
        Admin,
        Player,
        System
    }

    /// <summary>
    /// One initiator condition: the kind of initiator and a login mask (any login when blank).
    /// </summary>
    [Serializable]
    public class InitiatorFilter
    {
        public InitiatorFilter(InitiatorType type, string login)
        {
            Type = type;
            Login = login;
        }

        public InitiatorType Type { get; }

        public string Login { get; }

        /// <summary>
        /// The server's id of the initiator's kind.
        /// </summary>
        public BLBaseGUID GetTypeId(BLInitiatorTypes types)
        {
            switch (Type)
            {
                case InitiatorType.Admin:
                    return types.Admin;
                case InitiatorType.Player:
                    return types.Player;
                default:
                    return types.System;
            }
        }

        public override string ToString()
        {
            return string.IsNullOrWhiteSpace(Login) ? Type.ToString() : Type + ": " + Login;
        }
    }

    /// <summary>
    /// The initiator conditions of a filter; a row matches when it matches any of them.
    /// </summary>
    [Serializable]
    public class InitiatorFilters
    {
        private readonly List<InitiatorFilter> items;

        public InitiatorFilters(IEnumerable<InitiatorFilter> items)
        {
            this.items = items.ToList();
        }

        public IReadOnlyList<InitiatorFilter> Items => items;

        public override string ToString()
        {
            return string.Join(", ", items);
        }
    }
}
