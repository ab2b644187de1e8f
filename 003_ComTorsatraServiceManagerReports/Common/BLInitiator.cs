using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Who made a change or owns an object: the kind of initiator (admin, player, system), its id
    /// and its name.
    /// </summary>
    [Serializable]
    public class BLInitiator
    {
        public BLInitiator(BLBaseGUID type, BLBaseGUID id, string name)
        {
            Type = type;
            Id = id;
            Name = name;
        }

        public BLBaseGUID Type { get; }

        public BLBaseGUID Id { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
