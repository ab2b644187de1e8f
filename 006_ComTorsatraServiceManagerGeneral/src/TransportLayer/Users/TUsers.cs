using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A player as rows name it: account (login), nickname, short ID and status.
    /// </summary>
    [Serializable]
    public class TPlayer : TIdentifiableTransportObject
    {
        public string account;

        public string nickname;

        public int? shortId;

        public TGuid status;
    }

    /// <summary>
    /// What anyone may see of a player: account, status and the date a suspended player is
    /// reactivated on.
    /// </summary>
    [Serializable]
    public class TPublicPlayerInfo : TIdentifiableTransportObject
    {
        public string account;

        public TGuid status;

        public DateTime? reactivationDate;
    }

    /// <summary>
    /// An affiliate (webmaster) account: login and status.
    /// </summary>
    [Serializable]
    public class TWebmaster : TIdentifiableTransportObject
    {
        public string login;

        public TGuid status;
    }

    /// <summary>
    /// A bonus given to a player: its kind and amount.
    /// </summary>
    [Serializable]
    public class TBonusReward : TBaseTransportObject
    {
        public TGuid bonusType;

        public TMoney amount;
    }
}

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the statuses of users (players and affiliates).
    /// </summary>
    [Serializable]
    public class TUserStatuses : TBaseTransportObject
    {
        public TGuid enabled;

        public TGuid disabled;

        public TGuid suspended;
    }

    /// <summary>
    /// The ids of the types of users.
    /// </summary>
    [Serializable]
    public class TUserTypes : TBaseTransportObject
    {
        public TGuid admin;

        public TGuid player;

        public TGuid webmaster;

        public TGuid agent;
    }
}

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The mask (a regular expression) the server checks the values of one kind of field with.
    /// </summary>
    [Serializable]
    public class TExpressionValidity : TBaseTransportObject
    {
        public string key;

        public string regExpMask;
    }
}

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A player's personal data: account, contacts with their verified flags, personal info and
    /// address.
    /// </summary>
    [Serializable]
    public class TPlayerPersonal : TIdentifiableTransportObject
    {
        public string account;

        public string nickname;

        public string face;

        public TGuid status;

        public string email;

        public bool emailVerified;

        public string phone;

        public bool phoneVerified;

        public string firstName;

        public string lastName;

        public DateTime? birthday;

        public TGuid sex;

        public string ssn;

        public bool ssnVerified;

        public TGuid country;

        public string state;

        public string city;

        public string address;

        public string zipCode;

        public bool addressVerified;
    }
}
