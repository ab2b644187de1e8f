using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Attributes;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text;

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
    public class InitiatorFilters : IChoiceValue, ITextValue
    {
        private readonly List<InitiatorFilter> items;
        private readonly IReadOnlyList<InitiatorType> types = (InitiatorType[])Enum.GetValues(typeof(InitiatorType));

        public InitiatorFilters(IEnumerable<InitiatorFilter> items)
        {
            this.items = items.ToList();
        }

        /// <summary>
        /// No conditions yet, for a filter field with the attributes: the kinds offered are those its
        /// InitiatorTypes allows (all without one).
        /// </summary>
        public InitiatorFilters(AttributeCollection attributes)
            : this(new InitiatorFilter[0])
        {
            types = attributes.OfType<InitiatorTypesAttribute>().FirstOrDefault()?.Types ?? types;
        }

        public IReadOnlyList<InitiatorFilter> Items => items;

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => types.ToDictionary(type => (object)type, type => type.ToString());

        IReadOnlyList<object> IChoiceValue.Chosen => items.Select(item => (object)item.Type).Distinct().ToList();

        /// <summary>
        /// One condition for each kind chosen, with the login mask.
        /// </summary>
        void IChoiceValue.Choose(IReadOnlyList<object> values) => Set(values.Cast<InitiatorType>(), ((ITextValue)this).Text);

        /// <summary>
        /// The conditions' login mask; one typed while no kind is chosen is for each kind offered.
        /// </summary>
        string ITextValue.Text
        {
            get => items.FirstOrDefault()?.Login;
            set => Set(items.Select(item => item.Type).Distinct().ToList(), value);
        }

        private void Set(IEnumerable<InitiatorType> kinds, string login)
        {
            var chosen = kinds.Any() || string.IsNullOrWhiteSpace(login) ? kinds.ToList() : types.ToList();
            items.Clear();
            items.AddRange(chosen.Select(type => new InitiatorFilter(type, login)));
        }

        public override string ToString()
        {
            return string.Join(", ", items);
        }
    }
}
