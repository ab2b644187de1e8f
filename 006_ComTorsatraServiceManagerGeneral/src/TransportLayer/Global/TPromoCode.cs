using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A promotional code as the editor loads and saves it: its name, aliases, description per
    /// language, tile colour (ARGB), usage types, bonuses, referrer and campaign, limits and status.
    /// </summary>
    [Serializable]
    public class TPromoCode : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public bool useViaAlias;

        public int activeAliases;

        public int usedAliases;

        public string aliasPrefix;

        public TLocalizedText[] descriptions;

        public int tileColor;

        public TGuid[] usageTypes;

        public TBaseBonusSetting[] bonusesSettings;

        public TGuid referrer;

        public string referrerName;

        public TGuid referrerType;

        public TGuid referrerCampaignId;

        public long usageNumber;

        public TGuid status;

        public TPromoCodeLimits limits;
    }

    /// <summary>
    /// The limits of a promotional code; null fields are no limit.
    /// </summary>
    [Serializable]
    public class TPromoCodeLimits : TBaseTransportObject
    {
        public long? maxUsageNumber;

        public long? maxUsageNumberPerUser;

        public TUsagePerPeriod maxUsagePerPeriod;

        public TUsagePerPeriod maxUsagePerUserPerPeriod;

        public DateTime? expirationDate;

        public TCurrencyAmount[] minDepositAmount;

        public TGuid[] allowedPaymentSystem;

        public string[] allowedFaces;

        public TGuid playersFilterId;

        public string oldPlayersFilter;
    }

    /// <summary>
    /// At most count usages within length units of the period unit type.
    /// </summary>
    [Serializable]
    public class TUsagePerPeriod : TBaseTransportObject
    {
        public long count;

        public int length;

        public TGuid periodUnitType;
    }

    /// <summary>
    /// An amount in a currency, by the currency's code.
    /// </summary>
    [Serializable]
    public class TCurrencyAmount : TBaseTransportObject
    {
        public string currency;

        public decimal amount;
    }

    /// <summary>
    /// One alias of a promotional code and whether it was used.
    /// </summary>
    [Serializable]
    public class TPromoCodeAlias : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public bool used;
    }
}

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the promotional code usage types.
    /// </summary>
    [Serializable]
    public class TTransactionPromoCodeType : TBaseTransportObject
    {
        public TGuid newUser;

        public TGuid existingUserAndDeposit;

        public TGuid existingUser;
    }

    /// <summary>
    /// The ids of the promotional code statuses.
    /// </summary>
    [Serializable]
    public class TTransactionPromoCodeStatus : TBaseTransportObject
    {
        public TGuid active;

        public TGuid inactive;
    }
}
