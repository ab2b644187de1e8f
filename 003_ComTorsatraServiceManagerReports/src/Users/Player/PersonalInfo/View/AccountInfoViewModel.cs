namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using System.Collections.ObjectModel;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.GUI;
    using UIComponents.WPF;

    /// <summary>
    /// Edits the account section of one player: his nickname and face (site); the account and
    /// status are shown only. Save copies the edits back onto the shared player object.
    /// </summary>
    internal class AccountInfoViewModel : BaseValidateViewModel
    {
        private readonly PlayerPersonal player;

        private string nickname;

        public AccountInfoViewModel(PlayerPersonal player, SessionContext context, PlayerPersonalService playerPersonalService)
        {
            this.player = player;
            Account = player.Account;
            Nickname = player.Nickname;
            FaceViewModel = playerPersonalService.CreateFaceViewModel();
            FaceViewModel.SelectedKey = player.Face;
            Statuses = playerPersonalService.GetStatuses();
            foreach (var status in Statuses)
            {
                status.IsSelected = Equals(status.Key, player.StatusId);
            }
        }

        public string Account { get; }

        public string Nickname
        {
            get => nickname;
            set => SetPropertyValue(ref nickname, value, nameof(Nickname));
        }

        public FaceViewModel FaceViewModel { get; }

        public ObservableCollection<GuidItemViewModel> Statuses { get; }

        public void Save()
        {
            player.Nickname = Nickname;
            player.Face = FaceViewModel.SelectedKey;
        }
    }
}
