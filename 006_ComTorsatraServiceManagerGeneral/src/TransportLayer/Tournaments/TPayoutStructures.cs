using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A payout table: its id, name and structure type; the kinds add their rows.
    /// </summary>
    [Serializable]
    public abstract class TPayoutStructure : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public TGuid structureType;
    }

    /// <summary>
    /// One row of percents of a payout table.
    /// </summary>
    [Serializable]
    public class TPayoutPercentsRow : TBaseTransportObject
    {
        public TDecimal[] percents;
    }

    /// <summary>
    /// Cash by place: for each players-count range a row of percents, one per places range.
    /// </summary>
    [Serializable]
    public class TFloatPayoutStructure : TPayoutStructure
    {
        public TIntRange[] playersCountIndices;

        public TIntRange[] placesIndices;

        public TPayoutPercentsRow[] percents;
    }

    /// <summary>
    /// Tickets by prize pool: per place a ticket type, a number of buy-ins and a cash amount.
    /// </summary>
    [Serializable]
    public class TFixedPayoutStructure : TPayoutStructure
    {
        public int places;

        public int[] buyins;

        public TDecimal[] cashes;

        public TGuid[] ticketTypes;
    }

    /// <summary>
    /// Windfall: per prize pool multiplier its probability and the shares of the first three places.
    /// </summary>
    [Serializable]
    public class TWindfallPayoutStructure : TPayoutStructure
    {
        public TDecimal[] prizePool;

        public TDecimal[] probability;

        public TPayoutPercentsRow[] percents;
    }

    /// <summary>
    /// A payout table as the lists show it: name, type and whether it may still be edited.
    /// </summary>
    [Serializable]
    public class TPayoutStructureItem : TIdentifiableTransportObject
    {
        public string name;

        public TGuid structureType;

        public bool editable;
    }

    /// <summary>
    /// Asks for the payout tables of the given types, or with the given ids.
    /// </summary>
    [Serializable]
    public class TPayoutStructureItemsFilter : TBaseTransportObject
    {
        public TGuid[] structureType;

        public TGuid[] guid;
    }
}
