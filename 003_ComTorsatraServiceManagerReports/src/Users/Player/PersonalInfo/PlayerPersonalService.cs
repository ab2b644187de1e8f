namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo
{
    using System.Collections.ObjectModel;
    using BizLogic;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.GUI;
    using View;

    /// <summary>
    /// What the player's account section chooses from on the player's server: the faces (sites)
    /// and the player statuses.
    /// </summary>
    internal class PlayerPersonalService
    {
        public const string PLAYER_STATUS_DICTIONARY = "SYNTH_PLAYER_STATUS";

        private readonly SessionContext context;

        public PlayerPersonalService(IServer server)
        {
            context = new SessionContext(server);
        }

        public FaceViewModel CreateFaceViewModel()
        {
            return new FaceViewModel(context.SessionData.FaceConfig);
        }

        public ObservableCollection<GuidItemViewModel> GetStatuses()
        {
            return ComboUtils.GetGuidItemViewModels(context.Dictionaries.GetDictionary(PLAYER_STATUS_DICTIONARY));
        }
    }
}
