/*
 * Holds three medal actions for a grid selection: delete, edit, and the logic behind edit. Delete
 * asks for confirmation and then fires an async DELETE_MEDAL call. Edit shows MedalForm at once
 * and loads the medal asynchronously. When the medal arrives, the bean is filled and
 * OnLoadCompleted is raised. The inherited Save then sends UPDATE_MEDAL with that loaded medal.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Utils;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    class DeleteMedalAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Delete";
        }

        protected override string Permission => "Delete medal";

        protected override void Execute(BLBase selectedObject)
        {
            // The cast needs the selected row to be a BLMedalListItem. Any other BLBase throws
            // InvalidCastException.
            var medal = (BLMedalListItem)selectedObject;
            var confirmResult = MessageHelper.ShowQuestionMessage(string.Format(Resources.Q_DELETE_MEDAL, medal.Name));
            // Any answer other than Yes stops here, and nothing is sent.
            if (confirmResult != DialogResult.Yes)
            {
                return;
            }
            // No completion callback: the open report is loaded again once the server has deleted it.
            SimplifiedServiceCall.AsyncCall(MethodIdCM.DELETE_MEDAL, medal.Server,
                                            new object[] { TLConverter.PrepareGuid(medal.Guid) });
        }
    }

    class EditMedalActionLogic : MedalActionLogicBase
    {
        /// <summary>
        /// The GUID is kept so the GET_MEDAL call made after the form opens can ask for this medal.
        /// </summary>
        private readonly BLBaseGUID medalId;
        public EditMedalActionLogic(BLBaseGUID medalId, IServer server) : base(server)
        {
            this.medalId = medalId;
        }
        /// <summary>
        /// InitBean runs before the form opens and the load starts. The form shows the defaults
        /// until OnMedalLoaded fills the bean.
        /// </summary>
        public void Call()
        {
            InitBean();
            bean.OperationType = OperationType.Edit;
            Control control = new MedalForm(bean);
            control.Text = Resources.EDIT_MEDAL_DIALOG;
            control.Show();

            SimplifiedServiceCall.AsyncCall(MethodIdCM.GET_MEDAL, server,
                                            new object[] { TLConverter.PrepareGuid(medalId) },
                                            typeof(BLMedal), OnMedalLoaded);
        }
        protected override MethodId SaveMethod => MethodIdCM.UPDATE_MEDAL;
        
        private void OnMedalLoaded(object sender, AsyncCallEventArgs eventArgs)
        {
            if (eventArgs.IsLoaded)
            {
                // medal is set only on success. If the load fails, medal stays null and Save has
                // nothing loaded to update.
                medal = eventArgs.Objects.GetFirstElement<BLMedal>();
                bean.Activate = medal.Active;
                bean.Weight = medal.Weight;
                bean.SmallImage = medal.SmallImage;
                bean.BigImage = medal.BigImage;
                bean.SelectedType = medal.MedalType;
                // Languages from both maps are merged, and the missing half becomes empty. For
                // example, Names {en: Hero} and Descriptions {en: Brave, fr: Brave} give en (Hero,
                // Brave) and fr ("", Brave).
                foreach (var key in medal.Names.Keys.Concat(medal.Descriptions.Keys).Distinct().ToArray())
                {
                    var name = medal.Names.TryGetValue(key, out var localizedName) ? localizedName : string.Empty;
                    var description = medal.Descriptions.TryGetValue(key, out var localizedDescription)
                        ? localizedDescription
                        : string.Empty;
                    bean.LocalizedInfos[key] = new MedalBean.LocalizedInfo(name, description);
                }
            }
            // This runs on failure too, passing false, so the form always learns the load has
            // ended.
            bean.OnLoadCompleted?.Invoke(eventArgs.IsLoaded);
        }
    }

    class EditMedalAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Edit medal";
        }

        protected override string Permission => "Edit medal";

        protected override void Execute(BLBase selectedObject)
        {
            // Only the selected row's Guid and Server are passed on. The medal data itself is
            // fetched again from the server.
            new EditMedalActionLogic(selectedObject.Guid, selectedObject.Server).Call();
        }
    }
}
