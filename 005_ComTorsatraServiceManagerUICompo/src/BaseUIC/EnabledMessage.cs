/*
 * Immutable message carrying a single enabled flag set at construction.
 */
namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public class EnabledMessage
    {
        public EnabledMessage(bool enabled)
        {
            this.Enabled = enabled;
        }

        public bool Enabled { get; }
    }
}
