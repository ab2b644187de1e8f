using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates
{
    /// <summary>
    /// A message template in a list to choose from: its id and name.
    /// </summary>
    internal class MessageTemplateItem : BLEntityItem
    {
        public MessageTemplateItem(TEntityItem transport, IServer server)
            : base(transport, server)
        {
        }

        public MessageTemplateItem(BLMessageTemplate template)
            : base(template.Id, template.Name)
        {
        }
    }
}
