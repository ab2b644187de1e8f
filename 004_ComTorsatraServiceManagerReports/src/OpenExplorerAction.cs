using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Opens the explorer of the objects a property of report rows leads to, e.g. the player
    /// explorer from a player link. The registrators say which explorer each value type opens and
    /// how it gives the id of the explorer's root object.
    /// </summary>
    public class OpenExplorerAction
    {
        private readonly Dictionary<Type, Tuple<string, Func<object, BLBaseGUID>>> explorers = new Dictionary<Type, Tuple<string, Func<object, BLBaseGUID>>>();

        public void RegisterExplorer(Type valueType, string explorer, Func<object, BLBaseGUID> getRootId)
        {
            explorers.Add(valueType, Tuple.Create(explorer, getRootId));
        }

        /// <summary>
        /// One explorer opens for the property's values of all the objects; a value type with no
        /// registered explorer throws.
        /// </summary>
        public void Open(IReadOnlyList<BLBase> objects, PropertyDescriptor pdc, IController controller)
        {
            List<object> values = objects.Select(pdc.GetValue).Where(value => value != null).ToList();
            if (values.Count == 0)
            {
                return;
            }

            Type valueType = values[0].GetType();
            if (!explorers.TryGetValue(valueType, out Tuple<string, Func<object, BLBaseGUID>> explorer))
            {
                throw new TorsatraException($"No explorer is registered for {valueType.Name}");
            }

            BLGUIDList rootIds = new BLGUIDList(values.Select(explorer.Item2).Distinct());
            ControllersManager.Instance.NewControllers(new Dictionary<string, BLGUIDList> { { explorer.Item1, rootIds } });
        }
    }
}
