// Stands in for the operator's game server: the message (e-mail) templates.
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string EMAIL_TEMPLATES = "emailTemplates";

        /// <summary>
        /// Answers the message templates' calls from the "emailTemplates" table (TEmailTemplate,
        /// data/templates.json): their ids and names, of a template type or all; one template read;
        /// a template kept (a new one gets a guid).
        /// </summary>
        private void AnswerTemplates()
        {
            methods.Add(MethodIdCM.GET_EMAIL_TEMPLATE_ITEMS.Name, args => GetEmailTemplateItems((TGuid)args.FirstOrDefault()));
            AnswerGet<TEmailTemplate>(MethodIdCM.GET_EMAIL_TEMPLATE, EMAIL_TEMPLATES);
            AnswerSave<TEmailTemplate>(MethodIdCM.SAVE_EMAIL_TEMPLATE, EMAIL_TEMPLATES);
        }

        /// <summary>
        /// The id and name of every template of the type; of every template for a null type.
        /// </summary>
        private ServerCallReply GetEmailTemplateItems(TGuid templateType)
        {
            var items = store.List<TEmailTemplate>(EMAIL_TEMPLATES, null)
                             .Where(template => templateType == null || template.templateType?.value == templateType.value)
                             .Select(template => new TEntityItem { guid = template.guid, name = template.name })
                             .ToList<object>();
            return new ServerCallReply(items, totalRecords: items.Count);
        }
    }
}
