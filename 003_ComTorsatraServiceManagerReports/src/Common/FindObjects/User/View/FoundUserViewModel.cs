/*
 * Wraps the BLUser of a found row for display, exposing its login name and full name and using the
 * name as its text form.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User.View
{
    /// <summary>
    /// A found user as the search box shows him.
    /// </summary>
    public class FoundUserViewModel : BaseViewModel
    {
        public FoundUserViewModel(FoundUserRow row)
        {
            User = row.User;
        }

        public BLUser User { get; }

        public string Name => User.Name;

        public string FullName => User.FullName;

        /// <summary>
        /// Wherever the item is shown as plain text, it reads as the login name.
        /// </summary>
        public override string ToString()
        {
            return User.Name;
        }
    }
}
