/*
 * Lets a user edit a server's suspicion settings in a form. The action creates
 * EditSuspicionSettingsActionLogic with the selected object's server and the controller's report
 * context, and Call shows the form at once and then loads the current settings asynchronously. The
 * logic and the form share a SuspicionSettingsBean: the logic stores the loaded settings and its
 * own Save method there, and the form learns of load and save results through the bean's
 * callbacks. Saving sends the edited settings back to the server and, when the save succeeds,
 * reloads the current report.
 */
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;
using Com.Torsatra.ServiceManager.Utils;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings
{
    public class EditSuspicionSettingsAction : SingleSelectionAction
    {
        #region Override SingleSelectionAction abstract methods


        public override string GetCaption()
        {
            return "Edit suspicion settings";
        }

        #endregion

        #region Overridden ReportActionBase methods

        protected override string Permission => "Edit suspicion settings";

        protected override void Execute(BLBase selectedObject, IController controller)
        {
            new EditSuspicionSettingsActionLogic(selectedObject.Server, controller.CurrentReportContext).Call();
        }

        /// <summary>
        /// The action needs the controller for its report context, so the overload without one is
        /// rejected.
        /// </summary>
        protected override void Execute(BLBase selectedObject)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }

    public class EditSuspicionSettingsActionLogic
    {
        private readonly SuspicionSettingsBean bean;
        private readonly IServer server;
        private readonly IReportContext reportContext;

        public EditSuspicionSettingsActionLogic(IServer server, IReportContext reportContext)
        {
            this.server = server;
            this.reportContext = reportContext;
            // The feature flags are read once here for the selected object's server, so the form
            // sees the values as they were when the action ran.
            bean = new SuspicionSettingsBean
            {
                Save = Save,
                IsBlackList = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.BLACK_LIST), server),
                SuspicionPlayerBetPayoutAllowed = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.SUSPICION_PLAYER_BETPAYOUT), server),
                WebDocPageUrl = new WebDocPageUrl(server.Url),
            };

        }

        public void Call()
        {
            // The form is shown before the settings arrive, so until OnSuspicionSettingsLoad runs,
            // the bean's SuspicionSettingsEditable is still null.
            var form = new EditSuspicionSettingsForm(bean);
            form.Show();

            SimplifiedServiceCall.AsyncCall
                (
                    MethodIdCM.GET_SUSPICION_SETTINGS, server, new object[0], typeof(BLSuspicionSettingsEditable), OnSettingsLoad
                );
        }

        private void OnSettingsLoad(object sender, AsyncCallEventArgs eventArgs)
        {
            // On a failed load the form callback is not raised and nothing is stored; Save relies
            // on a successful load because it calls CreateTransport on the stored object.
            if (!eventArgs.IsLoaded)
                return;

            bean.SuspicionSettingsEditable = eventArgs.Objects.GetFirstElement<BLSuspicionSettingsEditable>();
            if (bean.OnSuspicionSettingsLoad != null)
            {
                bean.OnSuspicionSettingsLoad(eventArgs.IsLoaded);
            }
        }

        private void Save()
        {
            SimplifiedServiceCall.AsyncCall(MethodIdCM.SET_SUSPICION_SETTINGS, server,
                new object[] { bean.SuspicionSettingsEditable.CreateTransport() }, typeof(BLSuspicionSettings), OnSave);
        }

        private void OnSave(object sender, AsyncCallEventArgs eventArgs)
        {
            // The report is reloaded only after a successful save and only when a report context
            // exists; the form's OnSave callback receives the outcome in both cases.
            if (eventArgs.IsLoaded && reportContext != null)
            {
                reportContext.ReloadReport();
            }
            if (bean.OnSave != null)
            {
                bean.OnSave(eventArgs.IsLoaded);
            }
        }
    }
}
