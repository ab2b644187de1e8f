using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A rake structure: its tiers as two arrays of one length, ranges[i] (players at the table)
    /// paired with rakes[i].
    /// </summary>
    [Serializable]
    public class TRakeStructure : TIdentifiableTransportObject
    {
        public string name;

        public TRakeSettings[] rakes;

        public TIntRange[] ranges;
    }

    /// <summary>
    /// The rake of one tier: the rake, the part per pot and the cap.
    /// </summary>
    [Serializable]
    public class TRakeSettings : TBaseTransportObject
    {
        public TDecimal rake;

        public TDecimal perPot;

        public TDecimal maxRake;
    }

    /// <summary>
    /// A row of the rake structure list; active when a table group uses the structure.
    /// </summary>
    [Serializable]
    public class TRakeStructureListItem : TIdentifiableTransportObject
    {
        public string name;

        public bool active;
    }

    /// <summary>
    /// The filter of the rake structure list: used or not (any when unset), a part of the name.
    /// </summary>
    [Serializable]
    public class TRakeStructureFilter : TBaseFilter
    {
        public bool? active;

        public string name;
    }
}
