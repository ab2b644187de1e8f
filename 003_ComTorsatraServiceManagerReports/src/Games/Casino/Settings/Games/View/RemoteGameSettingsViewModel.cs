/*
 * Edits an existing remote game, so it always runs in edit mode. Load fetches the settings by id,
 * and SetSettings fills the display fields. The remote system's name and face come from the
 * session configuration, not from the loaded settings. Casino player options become a child
 * CasinoParametersViewModel, whose GetParameters output Save sends back.
 */
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    /// <summary>
    /// Edits a remote game; only the image, enable flag and a casino game's player options are
    /// saved, other fields are shown read only.
    /// </summary>
    internal class RemoteGameSettingsViewModel : GameSettingsViewModel, UIComponents.WPF.IAsyncLoadViewModel
    {
        private readonly BizLogic.BLBaseGUID id;
        private readonly RemoteGamesRepository repository;
        private readonly SessionContext context;
        private string remoteSystem;
        private string face;
        private string currency;
        private bool isEnable;
        private CasinoParametersViewModel casinoParameters;

        public RemoteGameSettingsViewModel(BizLogic.BLBaseGUID id, RemoteGamesRepository repository, SessionContext context)
            : base(OperationType.Edit, Helpers.WebDocPages.DOCS_URL_REMOTE_GAMES, context)
        {
            this.id = id;
            this.repository = repository;
            this.context = context;
        }

        public string RemoteSystem
        {
            get => remoteSystem;
            set => SetPropertyValue(ref remoteSystem, value);
        }

        public string Face
        {
            get => face;
            set => SetPropertyValue(ref face, value);
        }

        public string Currency
        {
            get => currency;
            set => SetPropertyValue(ref currency, value);
        }

        public bool IsEnable
        {
            get => isEnable;
            set => SetPropertyValue(ref isEnable, value);
        }

        /// <summary>
        /// A casino game's player options; null for a game without them.
        /// </summary>
        public CasinoParametersViewModel CasinoParameters
        {
            get => casinoParameters;
            set => SetPropertyValue(ref casinoParameters, value);
        }

        public async Task Load()
        {
            // When the call fails, the fields keep their previous values.
            CallResult<RemoteGameSettings> result = await repository.GetRemoteGameSettings(id);
            if (result.IsLoaded)
            {
                SetSettings(result.Value!);
            }
        }

        private void SetSettings(RemoteGameSettings settings)
        {
            // Only casino games allow editing the image. For other game types the image is shown
            // but its control is disabled.
            bool isCasinoGame = settings.RemoteGameType == RemoteGameType.Casino;
            SetSettings(settings.GameName, settings.Image, isCasinoGame);
            // Looks up the remote system by id in the session configuration. When no match is
            // found, both RemoteSystem and Face become null.
            var remoteSystemInfo = context.SessionData.RemoteSystemsConfig.RemoteSystems
                .FirstOrDefault(item => Equals(item.RemoteSystemId, settings.RemoteSystemId));
            RemoteSystem = remoteSystemInfo?.RemoteSystemName;
            Face = remoteSystemInfo?.Face;
            Currency = settings.CurrencyCode;
            IsEnable = settings.Enable;
            // A new child view model is built on each load, so a repeated Load discards any
            // unsaved option edits.
            CasinoParameters = settings.CasinoParameters == null ? null : new CasinoParametersViewModel(settings.CasinoParameters);
        }

        protected override async Task Save()
        {
            // Sends just the id, a changed image or null, the enable flag and the player options.
            OnSave(await repository.SetRemoteGameSettings(new RemoteGameSettings(id, GetImageToSave(), IsEnable, CasinoParameters?.GetParameters())));
        }
    }
}
