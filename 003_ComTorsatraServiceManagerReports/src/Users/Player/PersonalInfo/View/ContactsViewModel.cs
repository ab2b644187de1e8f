/*
 * Wraps a player's email and phone in two VerifiableFieldViewModel instances, each seeded from the
 * player's stored value, its verified flag and an input mask from the session constants. Edits
 * stay in those child models until Save copies the values and flags back onto the shared player
 * object.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using BaseUI;
    using UIComponents.WPF;

    internal class ContactsViewModel : BaseValidateViewModel
    {
        private readonly PlayerPersonal player;
        private readonly SessionContext context;

        public ContactsViewModel(PlayerPersonal player, SessionContext context)
        {
            this.player = player;
            this.context = context;

            // Context must already be assigned above, because GetMask reads the validity-check
            // constants from it.
            EmailViewModel = new VerifiableFieldViewModel("email", player.Email, player.EmailVerified, GetMask(EditMaskKeys.AccEmail));
            PhoneViewModel = new VerifiableFieldViewModel("phone", player.Phone, player.PhoneVerified, GetMask(EditMaskKeys.Phone));
        }
        
        public VerifiableFieldViewModel EmailViewModel { get; }
        
        public VerifiableFieldViewModel PhoneViewModel { get; }

        public void Save()
        {
            player.Email = EmailViewModel.Value;
            player.EmailVerified = EmailViewModel.IsVerified;
            player.Phone = PhoneViewModel.Value;
            player.PhoneVerified = PhoneViewModel.IsVerified;
        }

        /// <summary>
        /// Returns the regular-expression mask that the session's validity-check constants hold for
        /// the given key.
        /// </summary>
        private string GetMask(EditMaskKeys key)
        {
            return BLExpressionsValidityCheck.GetValidityData(key, context.Constants.ExpValCheck).RegExpMask;
        }
    }
}
