/*
 * A player's personal data, built from its transport and converted back to it for saving. The id,
 * account and status are read-only: loaded and sent back unchanged, while everything else can be
 * edited. The GUID fields convert with GetBaseGUID and PrepareGuid, and a missing birthday stays
 * null both ways.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo
{
    using System;
    using BizLogic;
    using BizLogic.Interfaces;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using TransportLayer;

    /// <summary>
    /// A player's personal data as the personal data window edits it: account, contacts with their
    /// verified flags, personal info and address.
    /// </summary>
    internal class PlayerPersonal : ITransportable<TPlayerPersonal>
    {
        public PlayerPersonal(TPlayerPersonal transport)
        {
            Id = transport.guid.GetBaseGUID();
            Account = transport.account;
            Nickname = transport.nickname;
            Face = transport.face;
            StatusId = transport.status.GetBaseGUID();
            Email = transport.email;
            EmailVerified = transport.emailVerified;
            Phone = transport.phone;
            PhoneVerified = transport.phoneVerified;
            FirstName = transport.firstName;
            LastName = transport.lastName;
            // A transport without a birthday gives a null Birthday, which CreateTransport sends
            // back as null.
            Birthday = transport.birthday.HasValue ? new BLBirthday(transport.birthday.Value) : null;
            SexId = transport.sex.GetBaseGUID();
            Ssn = transport.ssn;
            SsnVerified = transport.ssnVerified;
            CountryId = transport.country.GetBaseGUID();
            State = transport.state;
            City = transport.city;
            Address = transport.address;
            ZipCode = transport.zipCode;
            AddressVerified = transport.addressVerified;
        }

        /// <summary>
        /// The id, account and status have no setters, so a save always returns the loaded values.
        /// </summary>
        public BLBaseGUID Id { get; }

        public string Account { get; }

        public string Nickname { get; set; }

        public string Face { get; set; }

        public BLBaseGUID StatusId { get; }

        public string Email { get; set; }

        public bool EmailVerified { get; set; }

        public string Phone { get; set; }

        public bool PhoneVerified { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public BLBirthday Birthday { get; set; }

        public BLBaseGUID SexId { get; set; }

        public string Ssn { get; set; }

        public bool SsnVerified { get; set; }

        public BLBaseGUID CountryId { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        public string Address { get; set; }

        public string ZipCode { get; set; }

        public bool AddressVerified { get; set; }

        public TPlayerPersonal CreateTransport()
        {
            // Builds a new transport from the current property values, so edits made through the
            // setters are what get saved.
            return new TPlayerPersonal
            {
                guid = Id.PrepareGuid(),
                account = Account,
                nickname = Nickname,
                face = Face,
                status = StatusId.PrepareGuid(),
                email = Email,
                emailVerified = EmailVerified,
                phone = Phone,
                phoneVerified = PhoneVerified,
                firstName = FirstName,
                lastName = LastName,
                birthday = Birthday?.Date,
                sex = SexId.PrepareGuid(),
                ssn = Ssn,
                ssnVerified = SsnVerified,
                country = CountryId.PrepareGuid(),
                state = State,
                city = City,
                address = Address,
                zipCode = ZipCode,
                addressVerified = AddressVerified
            };
        }
    }
}
