/*
 * Holds one editable text value with a verified flag, plus a command that toggles the flag and
 * asks for confirmation before marking the value verified. Any real change to the value clears the
 * flag and re-enables verification.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using System.Windows.Forms;
    using DevExpress.Mvvm;
    using UIComponents.WPF;

    public class VerifiableFieldViewModel : BaseValidateViewModel
    {
        private readonly string name;
        private string value;
        private bool isVerified;
        private bool isVerifyEnabled;
        
        public VerifiableFieldViewModel(string name, string value, bool isVerified, string mask)
        {
            this.name = name;
            // Value is assigned before the flags because its change handler sets IsVerified false
            // and IsVerifyEnabled true; the next lines then restore the state that was passed in.
            Value = value;
            Mask = mask;
            IsVerified = isVerified;
            IsVerifyEnabled = !isVerified;

            VerifyCommand = new DelegateCommand(Verify);
        }
        
        public string Value
        {
            get => value;
            set
            {
                // OnValueChanged runs only when SetPropertyValue reports a change, so assigning
                // the same text keeps the verified flag.
                if (SetPropertyValue(ref this.value, value))
                {
                    OnValueChanged();
                }
            }
        }
        
        public string Mask { get; }

        public bool IsVerified
        {
            get => isVerified;
            set => SetPropertyValue(ref isVerified, value);
        }

        public bool IsVerifyEnabled
        {
            get => isVerifyEnabled;
            set => SetPropertyValue(ref isVerifyEnabled, value);
        }

        public DelegateCommand VerifyCommand { get; }

        public void OnValueChanged()
        {
            IsVerified = false;
            IsVerifyEnabled = true;
        }

        private void Verify()
        {
            if (!IsVerified)
            {
                // If the user declines, IsVerified stays false but its change notification is
                // raised anyway, so a bound control that already flipped reads back the unchanged
                // value.
                if (Helpers.MessageHelper.ShowQuestionMessage("Mark " + name + " as verified?") != DialogResult.Yes)
                {
                    OnPropertyChanged(nameof(IsVerified));
                    return;
                }
                
                IsVerified = true;
            }
            else
            {
                // Unmarking asks no question and leaves IsVerifyEnabled as it is.
                IsVerified = false;
            }
        }
    }
}
