using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    public class PaymentSystemsTests
    {
        [Fact]
        public async Task PaymentSystemsListShowsNamesSitesAndCurrenciesAsItsDescriptorFormatsThem()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Payment systems"));
            var rows = explorer.Rows.Cast<BLPaymentSystemSettingsRow>().ToList();
            var cards = rows.Single(row => row.PaymentSystemName == "Cards");
            var wire = rows.Single(row => row.PaymentSystemName == "Bank wire");

            var descriptor = ReflectionManager.GetPropertiesDescriptor(typeof(BLPaymentSystemSettingsRow), new[] { server });
            Assert.True(descriptor.DoNotCollapseRow);
            string Text(string property, BLPaymentSystemSettingsRow row)
            {
                var value = typeof(BLPaymentSystemSettingsRow).GetProperty(property).GetValue(row);
                return (string)descriptor.GetPropertyDescriptor(property).ValueFormatter.Format(value, row);
            }

            // A custom name shows the type name under it; the type's own name shows alone.
            Assert.Equal("Cards<br><color=gray><size=2>Card</size></color>", Text("PaymentSystemName", cards));
            Assert.Equal("Bank wire", Text("PaymentSystemName", wire));
            Assert.True(descriptor.GetPropertyDescriptor("PaymentSystemName").IsHtml);
            Assert.Equal("demo\r\ncasino", Text("Deposits", cards));
            // A disabled system or one without sites shows Disabled, in grey.
            Assert.Equal("Disabled", Text("Cashouts", wire));
            Assert.Equal(Color.Gray, descriptor.GetPropertyDescriptor("Deposits").ColorFormatter.Format(wire.Deposits, wire));
            Assert.Null(descriptor.GetPropertyDescriptor("Deposits").ColorFormatter.Format(cards.Deposits, cards));
            // Up to ten currencies are listed; more show the first seven and a count.
            Assert.Equal("USD, EUR", Text("Currencies", cards));
            Assert.Equal("USD, EUR, GBP, CHF, JPY, CAD, AUD and 5 more", Text("Currencies", wire));
            Assert.Equal("Icon", descriptor.GetPropertyDescriptor("Icon").ValueTemplateKey);
            Assert.Equal("Global/Cashier/Settings/PaymentSystemSettings/Resources.xaml", descriptor.GetPropertyDescriptor("Icon").ResourcesPath);

            ((BLPaymentSystemSettingsFilter)explorer.CurrentFilter).PaymentSystemName = "WIRE";
            await explorer.LoadReport();
            Assert.Equal("Bank wire", ((BLPaymentSystemSettingsRow)Assert.Single(explorer.Rows)).PaymentSystemName);
        }
    }
}
