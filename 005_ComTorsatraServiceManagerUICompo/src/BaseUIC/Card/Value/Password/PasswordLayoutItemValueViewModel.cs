/*
 * Stores a password string so that blank or whitespace-only input is kept and returned as null,
 * making an empty password the same as no password.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Password
{
    public class PasswordLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<string>
    {
        public override string GetValue()
        {
            string value = base.GetValue();
            if(string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            return value;
        }

        public override void SetValue(string value)
        {
            base.SetValue(string.IsNullOrWhiteSpace(value) ? null : value);
        }
    }
}
