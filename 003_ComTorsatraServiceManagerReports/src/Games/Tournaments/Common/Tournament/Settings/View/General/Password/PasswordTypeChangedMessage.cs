/*
 * Carries whether individual passwords per tournament are in effect. PasswordViewModel sends true
 * only when the option is checked and single-for-all is not selected.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password
{
    class PasswordTypeChangedMessage
    {
        public PasswordTypeChangedMessage(bool isPasswordForEachTournament)
        {
            IsPasswordForEachTournament = isPasswordForEachTournament;
        }

        public bool IsPasswordForEachTournament
        {
            get;
        }
    }
}
