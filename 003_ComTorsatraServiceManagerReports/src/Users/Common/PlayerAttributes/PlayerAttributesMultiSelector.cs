using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.PlayerAttributes
{
    /// <summary>
    /// A filter field over the items of a server dictionary of player attributes: each item is
    /// left out, or required to be set (true) or not set (false) on the players.
    /// </summary>
    [Serializable]
    public class PlayerAttributesMultiSelector : ICloneable, IChoiceValue
    {
        public const string DICTIONARY_ID = "DYID_PLAYER_ATTRIBUTES";

        private readonly Dictionary<BLBaseGUID, bool> states = new Dictionary<BLBaseGUID, bool>();

        public PlayerAttributesMultiSelector(SelectorParameters parameters)
            : this(parameters, DICTIONARY_ID)
        {
        }

        protected PlayerAttributesMultiSelector(SelectorParameters parameters, string dictionaryId)
        {
            Items = parameters.Server == null
                ? new Dictionary<BLBaseGUID, string>()
                : AllDictionaries.Instance.GetDictionary(dictionaryId, parameters.Server).ToDictionary(item => item.Key, item => item.Value);
        }

        /// <summary>
        /// The attributes to choose from, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> Items { get; }

        /// <summary>
        /// The chosen attributes: true for those the players must have, false for those they must
        /// not have.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, bool> States => states;

        /// <summary>
        /// Requires the attribute set (true) or not set (false), or, with null, leaves it out.
        /// </summary>
        public void SetState(BLBaseGUID attribute, bool? state)
        {
            if (state.HasValue)
            {
                states[attribute] = state.Value;
            }
            else
            {
                states.Remove(attribute);
            }
        }

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => Items.ToDictionary(item => (object)item.Key, item => item.Value);

        IReadOnlyList<object> IChoiceValue.Chosen => states.Where(state => state.Value).Select(state => (object)state.Key).ToList();

        /// <summary>
        /// A ticked attribute is required to be set; an unticked one that was is left out, one
        /// required not to be set stays so.
        /// </summary>
        void IChoiceValue.Choose(IReadOnlyList<object> values)
        {
            foreach (var attribute in Items.Keys)
            {
                if (values.Contains(attribute))
                {
                    states[attribute] = true;
                }
                else if (states.TryGetValue(attribute, out var state) && state)
                {
                    states.Remove(attribute);
                }
            }
        }

        public object Clone()
        {
            var clone = (PlayerAttributesMultiSelector)MemberwiseClone();
            return clone;
        }

        public override string ToString()
        {
            return string.Join(", ", states.Select(state => (state.Value ? string.Empty : "not ") + (Items.TryGetValue(state.Key, out var name) ? name : state.Key.Value)));
        }
    }
}
