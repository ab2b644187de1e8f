using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem
{
    /// <summary>
    /// A game a report can be filtered by: its id and the name the server knows it by.
    /// </summary>
    [Serializable]
    public class GameFilterItem
    {
        public GameFilterItem(BLBaseGUID id, string name)
        {
            Id = id;
            Name = name;
        }

        public BLBaseGUID Id { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
