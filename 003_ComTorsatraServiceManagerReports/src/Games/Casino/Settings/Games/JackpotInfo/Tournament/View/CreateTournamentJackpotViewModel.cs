/*
 * Edit state for a new tournament jackpot, seeded with the default jackpot at construction. Save
 * assembles a jackpot without an id from the edited settings and asks the repository to create it.
 * It then reports the outcome both to the base view model and to the optional caller callback.
 */
using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;

public class CreateTournamentJackpotViewModel : TournamentJackpotViewModel
{
    private readonly JackpotRepository repository;
    private readonly Action<bool, JackpotName> onSave;

    public CreateTournamentJackpotViewModel(JackpotRepository repository, SessionContext context,
        Action<bool, JackpotName> onSave)
        : base(OperationType.Create, context)
    {
        this.repository = repository;
        this.onSave = onSave;
        var defaultJackpot = new TournamentJackpot(context);
        SetJackpot(defaultJackpot);
    }

    public override string Title => "Create tournament jackpot";

    /// <summary>
    /// A failed settings assembly, such as a pool row whose percentages do not sum to 100, can
    /// throw here before the repository is called.
    /// </summary>
    protected override async Task Save()
    {
        GeneralJackpotSettings generalSettings = GeneralSettingsViewModel.GetSettings();
        TournamentJackpotSettings tournamentSettings = GetTournamentSettings();
        var jackpot = new TournamentJackpot(null, generalSettings, tournamentSettings);
        var result = await repository.CreateTournamentJackpot(jackpot);
        // The base OnSave runs first. The external callback then receives the success flag and the
        // value returned by the repository.
        OnSave(result.IsLoaded);
        onSave?.Invoke(result.IsLoaded, result.Value);
    }
}
