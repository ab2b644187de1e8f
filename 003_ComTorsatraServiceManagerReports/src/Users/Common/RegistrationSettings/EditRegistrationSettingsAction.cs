using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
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
        var bean = CreateBean(server);
        var viewModel = new RegistrationSettingsViewModel(bean);
        new RegistrationSettingsWindow(viewModel).Show();
        await bean.Load();
    }

    /// <summary>
    /// The window's bean, its email template buttons opening the message template editor.
    /// </summary>
    public static RegistrationSettingsBean CreateBean(IServer server) {
        return new RegistrationSettingsBean(server) { TemplateEditor = new MessageTemplateNavigationService(server).Open };
    }
}
