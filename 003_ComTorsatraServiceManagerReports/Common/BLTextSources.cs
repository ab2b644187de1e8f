using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// A text the server composed (a memo, a description), as its pieces in order.
    /// </summary>
    public class BLTextSources
    {
        public BLTextSources(TTextSource[] transport, IServer server)
        {
            Texts = (transport ?? new TTextSource[0]).Select(source => source.text).ToList();
        }

        public IReadOnlyList<string> Texts { get; }

        public override string ToString()
        {
            return string.Join(string.Empty, Texts);
        }
    }
}
