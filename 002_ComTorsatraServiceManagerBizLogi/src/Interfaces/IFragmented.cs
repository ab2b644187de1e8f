/*
 * Object split into parts: GetFragmentKeys lists servers, and GetFragment returns the part for a
 * given key.
 */
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.BizLogic.Interfaces
{
    public interface IFragmented
    {
        IReadOnlyList<IServer> GetFragmentKeys();

        object GetFragment(object key);
    }
}
