/*
 * Holds one business object for a report item; ApplyData re-runs the virtual SetData with the
 * current object so derived classes rebuild their display.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.SingleObject
{
    public class SingleObjectReportViewModel<T> : BaseViewModel
        where T: BLBase
    {

        public virtual void SetData(T obj)
        {
            Object = obj;
        }

        public T Object { get; private set; }

        public void ApplyData()
        {
            SetData(Object);
        }
    }
}
