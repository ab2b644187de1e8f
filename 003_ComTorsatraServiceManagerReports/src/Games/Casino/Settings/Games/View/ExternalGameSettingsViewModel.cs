/*
 * Creates or edits an external game, which is tied to a chosen remote system by an external game
 * id. The constructor builds the remote-system choices from the session's configuration and
 * preselects one. In edit mode Load fetches the stored settings and fills the fields. Save sends
 * either a create payload or an edit payload through the repository and passes the result to
 * OnSave. Validation requires a game name and an external game id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    internal class ExternalGameSettingsViewModel : GameSettingsViewModel, UIComponents.WPF.IAsyncLoadViewModel
    {
        private readonly BizLogic.BLBaseGUID id;
        private readonly RemoteGamesRepository repository;
        private string externalGameId;
        private RemoteSystemItemViewModel remoteSystem;
        private bool isEnable;

        public ExternalGameSettingsViewModel(BizLogic.BLBaseGUID id, BizLogic.BLBaseGUID remoteSystemId, OperationType operationType,
            SessionContext context, RemoteGamesRepository repository)
            : base(operationType, Helpers.WebDocPages.DOCS_URL_REMOTE_GAMES, context)
        {
            this.id = id;
            this.repository = repository;
            RemoteSystemsSource = new ObservableCollection<RemoteSystemItemViewModel>(context.SessionData.RemoteSystemsConfig.RemoteSystems.Select(item =>
                new RemoteSystemItemViewModel(item.RemoteSystemId, item.RemoteSystemName, item.Face)));
            // With no remoteSystemId, the first configured system is chosen. Otherwise the one
            // with an equal Id is chosen, and the result is null when nothing matches or the list
            // is empty.
            RemoteSystem = remoteSystemId == null
                ? RemoteSystemsSource.FirstOrDefault()
                : RemoteSystemsSource.FirstOrDefault(remoteSystem => Equals(remoteSystem.Id, remoteSystemId));
            // This view model requires an image; the base class leaves that setting untouched.
            UploadImageViewModel.CanBeEmpty = false;
        }

        public ObservableCollection<RemoteSystemItemViewModel>? RemoteSystemsSource { get; set; }

        public RemoteSystemItemViewModel? RemoteSystem
        {
            get => remoteSystem;
            set => SetPropertyValue(ref remoteSystem, value);
        }

        public bool IsEnable
        {
            get => isEnable;
            set => SetPropertyValue(ref isEnable, value);
        }

        public string ExternalGameId
        {
            get => externalGameId;
            set => SetPropertyValue(ref externalGameId, value);
        }

        private void SetSettings(ExternalRemoteGameSettings settings)
        {
            // The image control is always enabled here, unlike remote games, where only casino
            // games allow it.
            SetSettings(settings.GameName, settings.Image, true);
            IsEnable = settings.Enable;
            ExternalGameId = settings.ExternalGameId;
            // Replaces the constructor's choice with the stored system. The result is null if that
            // id is no longer in the session configuration.
            RemoteSystem = RemoteSystemsSource.FirstOrDefault(item => Equals(item.Id, settings.RemoteSystemId));
        }

        public async Task Load()
        {
            // Create mode has nothing stored to load, so the fields keep their constructor values.
            if (OperationType == OperationType.Create)
            {
                return;
            }

            CallResult<ExternalRemoteGameSettings> result = await repository.GetExternalRemoteGameSettings(id);
            // When the call fails, the fields are left as they were.
            if (result.IsLoaded)
            {
                SetSettings(result.Value!);
            }
        }

        protected override async Task Save()
        {
            byte[]? image = GetImageToSave();
            // The create payload carries no id or enable flag; the edit payload includes the
            // game's id and IsEnable. The image is null unless it was changed.
            var settings = OperationType == OperationType.Create
                ? new ExternalRemoteGameSettings(GameName, RemoteSystem!.Id, ExternalGameId!, image)
                : new ExternalRemoteGameSettings(id, GameName, RemoteSystem!.Id, ExternalGameId!, image, IsEnable);
            OnSave(await repository.SetExternalRemoteGameSettings(settings));
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Null and empty strings both produce the error, for the name and for the external id
            // alike.
            if (propertyName == nameof(GameName) && string.IsNullOrEmpty(GameName))
            {
                yield return new ValidationError("Value can't be empty");
            }

            if (propertyName == nameof(ExternalGameId) && string.IsNullOrEmpty(ExternalGameId))
            {
                yield return new ValidationError("Value can't be empty");
            }
        }
    }
}
