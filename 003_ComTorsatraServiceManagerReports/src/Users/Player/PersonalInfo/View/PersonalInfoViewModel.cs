/*
 * Edits a player's SSN, first and last name, birthday and sex. The SSN and sex parts exist only
 * when the session enables their features. The constructor copies current values from the shared
 * player into bindable properties, and Save writes them back to that same object. Nothing is
 * persisted here.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.GUI;
    using BaseUI;
    using BizLogic;
    using Registrators;
    using UIComponents.WPF;

    internal class PersonalInfoViewModel : BaseValidateViewModel
    {
        private readonly PlayerPersonal player;
        private readonly SessionContext context;
        
        private string firstName;
        private string lastName;
        private DateTime? birthday;
        private BLBaseGUID sexId;
        
        public PersonalInfoViewModel(PlayerPersonal player, SessionContext context)
        {
            this.player = player;
            this.context = context;
            
            // When the SSN feature is off, SsnViewModel stays null, so Save has to repeat this
            // feature check before it reads the child model.
            SsnFeatureEnabled = context.Features.Contains(FeatureKeys.SSN);
            if (SsnFeatureEnabled)
            {
                SsnViewModel = new VerifiableFieldViewModel("SSN", player.Ssn, player.SsnVerified, GetMask(EditMaskKeys.PlayerSSN));
            }
            
            NameMask = GetMask(EditMaskKeys.Name);
            
            FirstName = player.FirstName;
            LastName = player.LastName;
            // Only the date part is kept, so any time of day on the stored birthday becomes
            // midnight.
            Birthday = player.Birthday?.Date;
            
            SexFeatureEnabled = context.Features.Contains(FeatureKeys.SEX);
            // With the feature off, SexList stays null and SexId keeps its default, and Save then
            // leaves the player's sex as it was.
            if (SexFeatureEnabled)
            {
                // The options come from the session dictionary stored under this key and are
                // turned into combo items by ComboUtils.
                var sexDictionary = context.Dictionaries.GetDictionary("DYID_PLAYER_SEXTYPE");
                SexList = ComboUtils.GetGuidItemViewModels(sexDictionary);
                SexId = player.SexId;
            }
        }
        
        public bool SsnFeatureEnabled { get; }
        
        public VerifiableFieldViewModel SsnViewModel { get; }
        
        public string NameMask { get; }

        public string FirstName
        {
            get => firstName;
            set => SetPropertyValue(ref firstName, value, nameof(FirstName));
        }
        
        public string LastName
        {
            get => lastName;
            set => SetPropertyValue(ref lastName, value, nameof(LastName));
        }
        
        public DateTime? Birthday
        {
            get => birthday;
            set => SetPropertyValue(ref birthday, value, nameof(Birthday));
        }

        public bool SexFeatureEnabled { get; }
        
        public ObservableCollection<GuidItemViewModel> SexList { get; }
        
        public BLBaseGUID SexId
        {
            get => sexId;
            set => SetPropertyValue(ref sexId, value, nameof(SexId));
        }

        public void Save()
        {
            if (SsnFeatureEnabled)
            {
                player.Ssn = SsnViewModel.Value;
                player.SsnVerified = SsnViewModel.IsVerified;
            }

            player.FirstName = FirstName;
            player.LastName = LastName;
            // A cleared date gives null, which removes the stored birthday; otherwise the date is
            // wrapped in a new BLBirthday.
            player.Birthday = Birthday.HasValue ? new BLBirthday(Birthday.Value) : null;

            if (SexFeatureEnabled)
            {
                player.SexId = SexId;
            }
        }
        
        /// <summary>
        /// Same lookup as in ContactsViewModel: the mask text for the key, read from the session's
        /// validity-check constants.
        /// </summary>
        private string GetMask(EditMaskKeys key)
        {
            return BLExpressionsValidityCheck.GetValidityData(key, context.Constants.ExpValCheck).RegExpMask;
        }
    }
}
