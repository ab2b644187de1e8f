using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates
{
    /// <summary>
    /// A message (e-mail) template as its editor changes it: name, subject and text, of a template
    /// type or of none. A new template has no id until the server keeps it.
    /// </summary>
    internal class BLMessageTemplate : ITransportable<TEmailTemplate>
    {
        public BLMessageTemplate(BLBaseGUID templateType)
        {
            TemplateType = templateType;
        }

        public BLMessageTemplate(TEmailTemplate transport, IServer server)
        {
            Id = transport.guid.GetBaseGUID();
            Name = transport.name;
            TemplateType = transport.templateType.GetBaseGUID();
            Subject = transport.subject;
            Text = transport.text;
        }

        public BLBaseGUID Id { get; }

        public BLBaseGUID TemplateType { get; }

        public string Name { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }

        public TEmailTemplate CreateTransport()
        {
            return new TEmailTemplate
            {
                guid = Id.PrepareGuid(),
                name = Name,
                templateType = TemplateType.PrepareGuid(),
                subject = Subject,
                text = Text
            };
        }
    }
}
