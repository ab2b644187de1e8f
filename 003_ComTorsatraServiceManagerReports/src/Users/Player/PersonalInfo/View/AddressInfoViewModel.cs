/*
 * Keeps a working copy of one player's address fields, so the shared PlayerPersonal object stays
 * unchanged until Save writes every field back, verified flag included. Each address setter goes
 * through SetAddressPart. That method clears IsVerified only when the base SetPropertyValue
 * returns true for the field, so a value that the base does not treat as a change keeps the flag
 * as it was.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using System.Collections.ObjectModel;
    using BizLogic;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
    using Com.Torsatra.ServiceManager.Reports.Common.GUI;
    using UIComponents.WPF;

    /// <summary>
    /// Edits the address of one player and its verified flag; editing any part of the address
    /// clears the flag. Save copies the edits back onto the shared player object.
    /// </summary>
    internal class AddressInfoViewModel : BaseValidateViewModel
    {
        private readonly PlayerPersonal player;

        private BLBaseGUID countryId;
        private string state;
        private string city;
        private string address;
        private string zipCode;
        private bool isVerified;

        public AddressInfoViewModel(PlayerPersonal player, SessionContext context)
        {
            this.player = player;
            // The country list is filled once, from the session's SYNTH_COUNTRIES dictionary, and
            // is not refreshed while the view model lives.
            Countries = ComboUtils.GetGuidItemViewModels(context.Dictionaries.GetDictionary(ServerDictionaries.SYNTH_COUNTRIES));
            // The fields are seeded directly rather than through the properties. Loading the
            // player's values therefore raises no change notification and does not clear the
            // loaded verified flag.
            countryId = player.CountryId;
            state = player.State;
            city = player.City;
            address = player.Address;
            zipCode = player.ZipCode;
            isVerified = player.AddressVerified;
        }

        public ObservableCollection<GuidItemViewModel> Countries { get; }

        public BLBaseGUID CountryId
        {
            get => countryId;
            set => SetAddressPart(ref countryId, value, nameof(CountryId));
        }

        public string State
        {
            get => state;
            set => SetAddressPart(ref state, value, nameof(State));
        }

        public string City
        {
            get => city;
            set => SetAddressPart(ref city, value, nameof(City));
        }

        public string Address
        {
            get => address;
            set => SetAddressPart(ref address, value, nameof(Address));
        }

        public string ZipCode
        {
            get => zipCode;
            set => SetAddressPart(ref zipCode, value, nameof(ZipCode));
        }

        public bool IsVerified
        {
            get => isVerified;
            // This setter bypasses SetAddressPart, so the flag can be switched back on after an
            // address edit has cleared it.
            set => SetPropertyValue(ref isVerified, value, nameof(IsVerified));
        }

        public void Save()
        {
            // Save is the only member shown that writes to the player, so dropping the view model
            // without calling it leaves the player as it was loaded.
            player.CountryId = CountryId;
            player.State = State;
            player.City = City;
            player.Address = Address;
            player.ZipCode = ZipCode;
            player.AddressVerified = IsVerified;
        }

        private void SetAddressPart<T>(ref T field, T value, string propertyName)
        {
            // The reset follows SetPropertyValue's result. A false result leaves IsVerified
            // untouched, and a true one clears it through the property, which raises its own
            // notification.
            if (SetPropertyValue(ref field, value, propertyName))
            {
                IsVerified = false;
            }
        }
    }
}
