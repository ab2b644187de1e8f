/*
 * Holds which update screen to show and the version and branch pairs it displays: the one offered
 * by a server and the one currently installed. State changes only through the public Set...State
 * methods. The two update setters first choose State and then copy the versions and branches from
 * ServerClientUpdateInfo and AutoUpdaterConfig through the private overload. Close marks IsClosed
 * before passing on to the base view model.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;

using Com.Torsatra.ServiceManager.Config.Settings;

namespace Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View
{
    public class AutoUpdateViewModel : SaveViewModel
    {
        /// <summary>
        /// State is null until one of the Set...State methods runs.
        /// </summary>
        public AutoUpdateState? State
        {
            get { return this.state; }
            private set { SetPropertyValue(ref this.state, value, "State"); }
        }

        public string ApplicationVersion
        {
            get { return this.applicationVersion; }
            private set { SetPropertyValue(ref this.applicationVersion, value, "ApplicationVersion"); }
        }

        public string CurrentAppVersion
        {
            get { return this.currentAppVersion; }
            private set { SetPropertyValue(ref this.currentAppVersion, value, "CurrentAppVersion"); }
        }

        public string ApplicationBranch
        {
            get { return this.applicationBranch; }
            private set { SetPropertyValue(ref this.applicationBranch, value, "ApplicationBranch"); }
        }

        public string CurrentAppBranch
        {
            get { return this.currentAppBranch; }
            private set { SetPropertyValue(ref this.currentAppBranch, value, "CurrentAppBranch"); }
        }

        public ServerClientUpdateInfo ServerClientUpdateInfo { get; private set; }

        /// <summary>
        /// Derived from State on each read; no change notification is raised for this property
        /// itself.
        /// </summary>
        public bool IsInstallerUpdate
        {
            get { return this.State == AutoUpdateState.InstallerUpdate; }
        }

        public void SetIncompatibleVersionState()
        {
            this.State = AutoUpdateState.IncompatibleVersion;
        }

        public void SetUpdateNotFoundState()
        {
            // Only IncompatibleVersion can become UpdateNotFound. From any other state, including
            // null, the call does nothing, so an update state already chosen is never replaced.
            if (this.State == AutoUpdateState.IncompatibleVersion)
            {
                this.State = AutoUpdateState.UpdateNotFound;
            }
        }

        public void SetUpdateState(ServerClientUpdateInfo serverClientUpdateInfo, AutoUpdaterConfig autoUpdaterConfig, bool downgrade)
        {
            // For example, downgrade true gives UpdateOlder and false gives Update; either way the
            // version details are then copied below.
            this.State = downgrade ? AutoUpdateState.UpdateOlder : AutoUpdateState.Update;
            this.SetUpdateState(serverClientUpdateInfo, autoUpdaterConfig);
        }

        public void SetInstallerUpdateState(ServerClientUpdateInfo serverClientUpdateInfo, AutoUpdaterConfig autoUpdaterConfig)
        {
            this.State = AutoUpdateState.InstallerUpdate;
            this.SetUpdateState(serverClientUpdateInfo, autoUpdaterConfig);
        }
        /// <summary>
        /// Both arguments are dereferenced, so neither may be null. ServerClientUpdateInfo is a
        /// plain auto-property and raises no change notification, unlike the four string
        /// properties.
        /// </summary>
        private void SetUpdateState(ServerClientUpdateInfo serverClientUpdateInfo, AutoUpdaterConfig autoUpdaterConfig)
        {
            this.ServerClientUpdateInfo = serverClientUpdateInfo;
            this.ApplicationVersion = serverClientUpdateInfo.ApplicationVersion;
            this.CurrentAppVersion = autoUpdaterConfig.CurrentAppVersion;
            this.ApplicationBranch = serverClientUpdateInfo.ApplicationBranch;
            this.CurrentAppBranch = autoUpdaterConfig.CurrentAppBranch;
        }

        /// <summary>
        /// False until Close runs; nothing in this class resets it.
        /// </summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Empty body, so saving changes nothing in this view model.
        /// </summary>
        protected override void Save()
        {
            // close button
        }

        protected override void Close()
        {
            // IsClosed is set before base.Close so it already reads true while the base close
            // logic runs.
            this.IsClosed = true;
            base.Close();
        }

        private AutoUpdateState? state;
        private string applicationVersion;
        private string currentAppVersion;
        private string applicationBranch;
        private string currentAppBranch;
    }
}
