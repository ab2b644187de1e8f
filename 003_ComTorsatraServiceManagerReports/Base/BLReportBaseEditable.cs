using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// A row that is edited in its card and saved as its transport T, which the subclass builds
    /// (ConverToTransport) after checking its values (Verify).
    /// </summary>
    [Serializable]
    public abstract class BLReportBaseEditable<T> : BLReportBase, ITransportable<T>, ITransportable, IBizObjectVerificator
        where T : TIdentifiableTransportObject
    {
        protected BLReportBaseEditable()
        {
        }

        protected BLReportBaseEditable(IServer server)
            : base(server)
        {
        }

        protected BLReportBaseEditable(T transport, IServer server)
            : base(transport, server)
        {
        }

        /// <summary>
        /// The transport of the row's values, with its guid.
        /// </summary>
        public T CreateTransport()
        {
            var transport = ConverToTransport();
            transport.guid = BLHelper.PrepareGuid(Guid);
            return transport;
        }

        public object GetTransport()
        {
            return CreateTransport();
        }

        /// <summary>
        /// The problems that keep the values from being saved; empty for none. By default: a shown
        /// [Required] property without a value, an [ASCII] one with other characters; shown are those
        /// the lists name, all where they name none.
        /// </summary>
        public virtual ICollection<string> Verify()
        {
            var problems = new List<string>();
            var shown = ReflectionManager.ViewNames(this);
            foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (shown.Count > 0 && !shown.Contains(property.Name))
                {
                    continue;
                }

                var required = property.IsDefined(typeof(RequiredAttribute), true);
                var ascii = property.IsDefined(typeof(ASCIIAttribute), true);
                if (!required && !ascii)
                {
                    continue;
                }

                var value = property.GetValue(this);
                var caption = property.GetCustomAttribute<DisplayTextAttribute>(true)?.Text ?? property.Name;
                if (required && (value == null || value is string text && string.IsNullOrWhiteSpace(text)))
                {
                    problems.Add($"{caption} can't be empty.");
                }
                else if (ascii && value is string asciiText && asciiText.Any(c => c > 127))
                {
                    problems.Add($"{caption} may hold only English letters, digits and punctuation marks.");
                }
            }

            return problems;
        }

        protected abstract T ConverToTransport();
    }
}
