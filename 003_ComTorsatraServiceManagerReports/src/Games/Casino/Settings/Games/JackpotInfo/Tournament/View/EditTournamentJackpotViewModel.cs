/*
 * Edit state for an existing tournament jackpot, identified by the id given at construction. Load
 * must finish before the form holds real data: it fetches the jackpot, stores it and hands it to
 * SetJackpot, with IsLoading set around the fetch. Save rebuilds the jackpot from the edited
 * settings under the same id and sends it to the repository as an update.
 */
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;

public class EditTournamentJackpotViewModel : TournamentJackpotViewModel, IAsyncLoadViewModel
{
    private readonly BLBaseGUID jackpotId;
    private readonly JackpotRepository repository;
    private TournamentJackpot jackpot;

    public EditTournamentJackpotViewModel(BLBaseGUID jackpotId, JackpotRepository repository, SessionContext context)
        : base(OperationType.Edit, context)
    {
        this.jackpotId = jackpotId;
        this.repository = repository;
    }

    public override string Title => "Edit tournament jackpot";

    public async Task Load()
    {
        IsLoading = true;

        // result.Value is passed on as is. The shown code does not check whether the load
        // succeeded.
        var result = await repository.GetJackpot<TournamentJackpot>(jackpotId);
        jackpot = result.Value;
        SetJackpot(jackpot);

        IsLoading = false;
    }

    protected override async Task Save()
    {
        GeneralJackpotSettings generalSettings = GeneralSettingsViewModel.GetSettings();
        TournamentJackpotSettings tournamentSettings = GetTournamentSettings();
        // Keeping the original jackpotId sends the save as an update through SetJackpot rather
        // than a create. Unlike the create view model, no external callback is called afterwards.
        jackpot = new TournamentJackpot(jackpotId, generalSettings, tournamentSettings);
        var result = await repository.SetJackpot(jackpot);
        OnSave(result.IsLoaded);
    }
}
