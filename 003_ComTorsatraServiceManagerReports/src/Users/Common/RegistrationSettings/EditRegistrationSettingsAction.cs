using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;

/// <summary>
/// Opens the players' registration settings of the server from its tree.
/// </summary>
internal class EditRegistrationSettingsAction : ServerTreeAction {
    protected override string Permission => "Edit registration settings";

    public override string GetCaption() => "Registration settings";

    protected override async void Execute(IServer server) {
        var bean = new RegistrationSettingsBean(server);
        var viewModel = new RegistrationSettingsViewModel(bean);
        new RegistrationSettingsWindow(viewModel).Show();
        await bean.Load();
    }
}
