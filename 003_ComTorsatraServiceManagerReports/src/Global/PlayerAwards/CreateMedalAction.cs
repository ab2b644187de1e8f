/*
 * Drives the medal create dialog and, through a shared base, the edit dialog. A MedalBean is the
 * state shared with MedalForm. The base fills the bean from the session cache and points bean.Save
 * at Save. When the form saves, the bean is copied into a BLMedal, images are re-encoded as PNG,
 * and an async service call sends the medal's transport. The call's outcome goes back to the form
 * through bean.OnSaveCompleted. Save needs the medal field set first: the create logic makes a new
 * BLMedal, and the edit logic loads one from the server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Utils;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    class CreateMedalAction : ServerTreeAction
    {
        protected override string Permission => "Create medal";

        public override string GetCaption()
        {
            return "Create medal";
        }
        protected override void Execute(IServer server)
        {
            // Each run builds a new logic object, so no bean or medal is shared between dialogs.
            new CreateMedalActionLogic(server).Call();
        }
    }

    abstract class MedalActionLogicBase
    {
        protected BLMedal medal;

        protected readonly IServer server;

        protected readonly MedalBean bean = new MedalBean();

        protected MedalActionLogicBase(IServer server)
        {
            this.server = server;
            // Wiring Save here means every derived logic's form save goes through the virtual Save
            // below.
            bean.Save = Save;
        }

        /// <summary>
        /// InitBean must run before the form opens and before any load callback. It creates
        /// LocalizedInfos, which the edit path fills in later. It also offers three medal types,
        /// with Icon as IconType and Medal preselected.
        /// </summary>
        protected void InitBean()
        {
            BLSessionData data = SessionDataCache.Instance[server];
            bean.DefaultLanguageCode = data.Options.DefaultLanguageCode;
            bean.Languages = data.Languages;
            bean.LocalizedInfos = new System.Collections.Generic.Dictionary<LanguageCode, MedalBean.LocalizedInfo>();
            var constants = data.Constants.MedalTypes;
            bean.MedalTypes = new System.Collections.Generic.Dictionary<BLBaseGUID, string>()
            {
                [constants.Icon] = "Icon (placed on balloon)",
                [constants.Medal] = "Medal (placed in tooltip)",
                [constants.PrivateMedal] = "Private Medal (visible only to owner)"
            };
            bean.IconType = constants.Icon;
            bean.SelectedType = constants.Medal;
        }

        /// <summary>
        /// This returns null for null input, and the same array when the bytes already hold a PNG.
        /// Any other readable image format is decoded and re-encoded as PNG into a new array.
        /// </summary>
        private static byte[] ToPngFormat(byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
            System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
            {
                return data;
            }

            stream = new System.IO.MemoryStream();
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }

        protected virtual void Save()
        {
            medal.Active = bean.Activate;
            medal.Weight = bean.Weight;
            medal.BigImage = ToPngFormat(bean.BigImage);
            medal.SmallImage = ToPngFormat(bean.SmallImage);

            medal.MedalType = bean.SelectedType;

            // Both maps are cleared and then rebuilt from the bean, so a language whose text was
            // blanked is dropped. For example, en ("Hero", "") and de ("", "Text") give Names {en:
            // Hero} and Descriptions {de: Text}.
            medal.Names.Clear();
            medal.Descriptions.Clear();
            foreach (var pair in bean.LocalizedInfos)
            {
                var locInfo = pair.Value;
                if (!string.IsNullOrEmpty(locInfo.Name))
                {
                    medal.Names[pair.Key] = locInfo.Name;
                }
                if (!string.IsNullOrEmpty(locInfo.Desciption))
                {
                    medal.Descriptions[pair.Key] = locInfo.Desciption;
                }
            }
            // The service method comes from the derived class, CREATE_MEDAL or UPDATE_MEDAL.
            // OnSaveCompleted relays IsLoaded to the form.
            SimplifiedServiceCall.AsyncCall(SaveMethod, server,
                                            new object[] { medal.CreateTransport() },
                                            OnSaveCompleted);
        }

        protected abstract MethodId SaveMethod { get; }

        private void OnSaveCompleted(object sender, AsyncCallEventArgs eventArgs)
        {
            bean.OnSaveCompleted?.Invoke(eventArgs.IsLoaded);
        }
    }

    class CreateMedalActionLogic : MedalActionLogicBase
    {
        public CreateMedalActionLogic(IServer server) : base(server) { }

        public void Call()
        {
            InitBean();
            bean.OperationType = OperationType.Create;
            // A new medal starts active, with weight 1000 and the Medal type.
            bean.Weight = 1000;
            bean.SelectedType = SessionDataCache.Instance[server].Constants.MedalTypes.Medal; //default is Medal Type
            bean.Activate = true;
            Control control = new MedalForm(bean);
            control.Text = Resources.CREATE_MEDAL;
            // Show opens the form without blocking. Call returns at once, and the work goes on
            // through the bean callbacks.
            control.Show();
        }

        protected override MethodId SaveMethod => MethodIdCM.CREATE_MEDAL;

        /// <summary>
        /// A fresh BLMedal is made on each save, so a second save from the same dialog sends a new
        /// object rather than changing the first.
        /// </summary>
        protected override void Save()
        {
            medal = new BLMedal(server);
            base.Save();
        }
    }
}
