/*
 * Navigation over lists of BLBase objects: checks whether a link value is a root object, runs the
 * default action, opens objects, opens an explorer for a property descriptor, or follows a link by
 * key.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface INavigationService
    {
        bool IsRootObject(ILinkValue value);

        void CallDefaultAction(IReadOnlyList<BLBase> objects);

        void OpenObjects(IReadOnlyList<BLBase> objects);

        void OpenExplorer(IReadOnlyList<BLBase> objects, PropertyDescriptor pdc);

        void OpenLink(IReadOnlyList<BLBase> objects, string linkKey);
    }
}
