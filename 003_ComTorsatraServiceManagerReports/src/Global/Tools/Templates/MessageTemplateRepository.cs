using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates
{
    /// <summary>
    /// The server calls of the message (e-mail) templates: the list to choose from, and one
    /// template read and kept.
    /// </summary>
    internal class MessageTemplateRepository : BaseRepository
    {
        public MessageTemplateRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The templates of the type by id and name (all templates for a null type); an empty list
        /// when the call does not load.
        /// </summary>
        public async Task<ListCallResult<BLEntityItem>> GetTemplateItems(BLBaseGUID templateType)
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_EMAIL_TEMPLATE_ITEMS, server,
                new object[] { templateType }, typeof(MessageTemplateItem));
            return call.IsLoaded
                ? new ListCallResult<BLEntityItem>(call.Objects.Cast<BLEntityItem>().ToList())
                : ListCallResult<BLEntityItem>.EmptyList;
        }

        public async Task<CallResult<BLMessageTemplate>> Get(BLBaseGUID templateId)
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_EMAIL_TEMPLATE, server,
                new object[] { templateId }, typeof(BLMessageTemplate));
            return call.IsLoaded && call.Objects.Count > 0
                ? new CallResult<BLMessageTemplate>((BLMessageTemplate)call.Objects[0])
                : CallResult<BLMessageTemplate>.Empty;
        }

        /// <summary>
        /// Keeps the template; the kept one (with its id, for a new template) when the server took it.
        /// </summary>
        public async Task<CallResult<BLMessageTemplate>> Save(BLMessageTemplate template)
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_EMAIL_TEMPLATE, server,
                new object[] { template }, typeof(BLMessageTemplate));
            return call.IsLoaded && call.ChangedObjects.Count > 0
                ? new CallResult<BLMessageTemplate>((BLMessageTemplate)call.ChangedObjects[0])
                : CallResult<BLMessageTemplate>.Empty;
        }
    }
}
