/*
 * Concrete view model with no members of its own.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public class NullViewModel : BaseViewModel {
        public NullViewModel() {
        }
    }
}
