using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The base of every report filter on the wire: the page of rows asked for, when the report is
    /// paged (no limit when maxResults is 0).
    /// </summary>
    [Serializable]
    public class TBaseFilter : TBaseTransportObject
    {
        public int firstResult;

        public int maxResults;
    }

    /// <summary>
    /// A range of date and time; an unset end leaves the range open on that side.
    /// </summary>
    [Serializable]
    public class TDateTimeRange : TBaseTransportObject
    {
        public DateTime? from;

        public DateTime? to;
    }

    /// <summary>
    /// A number on the wire, kept as its invariant text so that no precision is lost.
    /// </summary>
    [Serializable]
    public class TDecimal : TBaseTransportObject
    {
        public string value;
    }

    /// <summary>
    /// A range of numbers; an unset end leaves the range open on that side.
    /// </summary>
    [Serializable]
    public class TDecimalRange : TBaseTransportObject
    {
        public TDecimal from;

        public TDecimal to;
    }

    /// <summary>
    /// A filter of a report over a period.
    /// </summary>
    [Serializable]
    public class TRepPeriodFilter : TBaseFilter
    {
        public TDateTimeRange period;
    }

    /// <summary>
    /// An accounting report's filter: the wallet (currency), the sites (faces), the period.
    /// </summary>
    [Serializable]
    public class TAccountingFilter : TRepPeriodFilter
    {
        public TGuid wallet;

        public string[] faces;
    }

    /// <summary>
    /// A filter of a report over a period and a choice of cash wallets.
    /// </summary>
    [Serializable]
    public class TCashWalletsRepPeriodFilter : TRepPeriodFilter
    {
        public TGuid[] wallets;
    }

    /// <summary>
    /// Who made a change: the kind of initiator and a login mask.
    /// </summary>
    [Serializable]
    public class TInitiatorFilter : TBaseTransportObject
    {
        public TGuid type;

        public string login;
    }

    /// <summary>
    /// An adjustments list's filter: the wallets and period, the initiators, the amount.
    /// </summary>
    [Serializable]
    public class TAdjustmentListFilter : TCashWalletsRepPeriodFilter
    {
        public TInitiatorFilter[] initiators;

        public TDecimalRange amount;
    }

    /// <summary>
    /// An alias condition: set or not set, or a mask; the one not chosen is null.
    /// </summary>
    [Serializable]
    public class TAliasFilterValue : TBaseTransportObject
    {
        public bool? aliasIsSet;

        public string aliasMask;
    }
}
