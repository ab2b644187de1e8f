/*
 * Supplies the two pieces that BaseOpenObjectManager leaves to subclasses: a card value factory
 * wrapping a LayoutItemValueViewModelFactory, and a SessionEnvironment for the object's server.
 * Instance is a single shared object created by the static initializer.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Opens cards with the plain field editors and the session of the object's server.
    /// </summary>
    public class DefaultOpenObjectManager : BaseOpenObjectManager
    {
        public static DefaultOpenObjectManager Instance { get; } = new DefaultOpenObjectManager();

        protected override CardLayoutItemValueViewModelFactory CreateLayoutItemValueViewModelFactory()
        {
            // A new pair of factories is returned on every call.
            return new CardLayoutItemValueViewModelFactory(new LayoutItemValueViewModelFactory());
        }

        protected override ISessionEnvironment GetSessionEnvironment(IServer server)
        {
            // A new environment is created on every call, bound to the server that was passed in.
            return new SessionEnvironment(server);
        }
    }
}
