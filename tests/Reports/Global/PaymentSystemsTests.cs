/*
 * Tests the Payment systems list of the Global Cashier settings, the settings editor and the fees
 * and limits view models. The list test reads cells through the reflection descriptor's
 * ValueFormatter and ColorFormatter, which turn raw property values into the text and colour a
 * cell shows, instead of checking the raw values. Tests that save register a server of their own
 * with ServerManager, so their changes never reach the rows the list test expects. Settings load
 * through a bean whose OnLoadCompleted callback is bridged into a task; the load must finish
 * before the view model's values are read.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.Tests.AutoUpdater;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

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

            // The descriptor is built for the row type, with the server passed along as its
            // argument.
            var descriptor = ReflectionManager.GetPropertiesDescriptor(typeof(BLPaymentSystemSettingsRow), new[] { server });
            Assert.True(descriptor.DoNotCollapseRow);
            // Reads the named property by reflection and passes it, with its row, through the
            // column's ValueFormatter. The result is the text the cell shows. A misspelled name
            // makes GetProperty return null, and the call then throws.
            string Text(string property, BLPaymentSystemSettingsRow row)
            {
                var value = typeof(BLPaymentSystemSettingsRow).GetProperty(property).GetValue(row);
                return (string)descriptor.GetPropertyDescriptor(property).ValueFormatter.Format(value, row);
            }

            // A custom name shows the type name under it; the type's own name shows alone.
            Assert.Equal("Cards<br><color=gray><size=2>Card</size></color>", Text("PaymentSystemName", cards));
            Assert.Equal("Bank wire", Text("PaymentSystemName", wire));
            Assert.True(descriptor.GetPropertyDescriptor("PaymentSystemName").IsHtml);
            // Sites are joined with CRLF, one per line.
            Assert.Equal("demo\r\ncasino", Text("Deposits", cards));
            // A disabled system or one without sites shows Disabled, in grey.
            Assert.Equal("Disabled", Text("Cashouts", wire));
            Assert.Equal(Color.Gray, descriptor.GetPropertyDescriptor("Deposits").ColorFormatter.Format(wire.Deposits, wire));
            // A null colour leaves the cell's normal colour for an enabled system that has sites.
            Assert.Null(descriptor.GetPropertyDescriptor("Deposits").ColorFormatter.Format(cards.Deposits, cards));
            // Up to ten currencies are listed; more show the first seven and a count.
            Assert.Equal("USD, EUR", Text("Currencies", cards));
            // Worked case: twelve currencies are more than ten, so seven are listed and the other
            // 12 - 7 = 5 are counted.
            Assert.Equal("USD, EUR, GBP, CHF, JPY, CAD, AUD and 5 more", Text("Currencies", wire));
            Assert.Equal("Icon", descriptor.GetPropertyDescriptor("Icon").ValueTemplateKey);
            // The Icon column is drawn by the Icon template in the resource dictionary at this
            // path.
            Assert.Equal("Global/Cashier/Settings/PaymentSystemSettings/Resources.xaml", descriptor.GetPropertyDescriptor("Icon").ResourcesPath);

            ((BLPaymentSystemSettingsFilter)explorer.CurrentFilter).PaymentSystemName = "WIRE";
            await explorer.LoadReport();
            Assert.Equal("Bank wire", ((BLPaymentSystemSettingsRow)Assert.Single(explorer.Rows)).PaymentSystemName);
        }

        [Fact]
        public async Task PaymentSystemEditorLoadsTheSettingsAndSavesThemIntoTheList()
        {
            // A server of its own, as the save changes the list the other test reads.
            await GlobalSession.Login();
            ServerManager.Instance.SetChannel("http://global-payments.test/", new GameServer());
            var server = await ReportsSession.LoginAt("http://global-payments.test/");
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Payment systems"));
            Assert.Equal(typeof(EditPaymentSystemSettingsAction), GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Payment systems").DefaultActionType);
            // The row is found by type name, because the name changes when the test saves.
            var cards = explorer.Rows.Cast<BLPaymentSystemSettingsRow>().Single(row => row.PaymentSystemTypeName == "Card");

            // CreateViewModel returns the bean through out; the view model holds the settings only
            // after the bean's Load has completed.
            var viewModel = new EditPaymentSystemSettingsActionLogic(cards.Guid, server).CreateViewModel(out var bean);
            var loaded = new TaskCompletionSource<bool>();
            bean.OnLoadCompleted += ok => loaded.TrySetResult(ok);
            bean.Load();
            Assert.True(await loaded.Task);
            Assert.Equal("Card", viewModel.TypeName);
            Assert.Equal(new[] { "USD", "EUR" }, viewModel.EnabledCurrencyCodes.Select(code => code.Code));
            // No licensed feature: no deposit limits, no e-mail notifications.
            Assert.False(viewModel.DepositLimitsVisible);
            Assert.False(viewModel.EmailNotificationsEnabled);
            Assert.True(viewModel.PaymentMeansLimitsEnabled);
            Assert.False(viewModel.LimitMaximumPaymentMeans);
            // The default face comes first; the others show its values as their defaults, and
            // follow its changes.
            var defaultFace = viewModel.FaceSettingsViewModel;
            Assert.True(defaultFace.IsDefault);
            var demo = viewModel.FaceSettingsViewModelList.Single(face => face.Face == "demo");
            Assert.Equal("M-100", demo.PropertyViewModelList.Single(p => p.Name == "merchantId").DefaultValue);
            Assert.IsType<ComboBoxPropertyViewModel>(demo.PropertyViewModelList.Single(p => p.Name == "mode"));
            // Changing the default face's merchantId updates demo's DefaultValue: the other faces
            // follow the default face as it changes, not just when it is loaded.
            defaultFace.PropertyViewModelList.Single(p => p.Name == "merchantId").Value = "M-101";
            Assert.Equal("M-101", demo.PropertyViewModelList.Single(p => p.Name == "merchantId").DefaultValue);

            // A zero maximum is an error only while the limit is on.
            viewModel.LimitMaximumPaymentMeans = true;
            // GetErrors returns a non-generic enumerable, as INotifyDataErrorInfo defines it,
            // hence Cast<object> before the empty checks.
            Assert.NotEmpty(viewModel.GetErrors(nameof(viewModel.MaximumPaymentMeans)).Cast<object>());
            viewModel.MaximumPaymentMeans = 3;
            viewModel.LimitMaximumPaymentMeans = false;
            Assert.Empty(viewModel.GetErrors(nameof(viewModel.MaximumPaymentMeans)).Cast<object>());

            // Any name other than the type's own marks CustomName; the GUID keeps it unique across
            // runs.
            viewModel.Name = "Cards " + System.Guid.NewGuid().ToString("N");
            Assert.True(viewModel.CustomName);
            // Leaving USD out of the available codes keeps EUR and GBP, which the list shows after
            // the save.
            viewModel.EnabledCurrencyCodes = viewModel.AvailableCurrencyCodes.Where(code => code.Code != "USD").ToList();
            // Turning off cash-outs for the demo face is what makes the Cashouts cell read
            // Disabled after the save.
            demo.IsCashoutsEnabled = false;
            var saved = new TaskCompletionSource<bool>();
            viewModel.Saved += ok => saved.TrySetResult(ok);
            viewModel.SaveCommand.Execute(null);
            Assert.True(await saved.Task);

            await explorer.LoadReport();
            var row = explorer.Rows.Cast<BLPaymentSystemSettingsRow>().Single(r => r.PaymentSystemTypeName == "Card");
            Assert.Equal(viewModel.Name, row.PaymentSystemName);
            Assert.Equal("EUR, GBP", Text("Currencies", row));
            Assert.Equal("Disabled", Text("Cashouts", row));
            // Like the list test's helper, but it builds the descriptor on each call.
            string Text(string property, BLPaymentSystemSettingsRow r)
            {
                var descriptor = ReflectionManager.GetPropertiesDescriptor(typeof(BLPaymentSystemSettingsRow), new[] { server });
                return (string)descriptor.GetPropertyDescriptor(property).ValueFormatter.Format(typeof(BLPaymentSystemSettingsRow).GetProperty(property).GetValue(r), r);
            }
        }

        [Fact]
        public async Task WithEmailNotificationsAPaymentSystemKeepsItsChosenTemplateAndItsLogoAcrossSaves()
        {
            // The using block keeps the file server to this test.
            using (var files = new UpdateFilesServer())
            {
                // A server of its own, whose kept files are served at its URL.
                ServerManager.Instance.SetChannel(files.Url, new GameServer { FilesFolder = files.Root });
                var server = await ReportsSession.LoginAt(files.Url);
                // The email-notification feature is added for this server only, before any editor
                // opens, so EmailNotificationsEnabled is on when loading.
                FeatureManager.Instance.AddFeature(FeatureKeys.EMAIL_NOTIFICATION, new BLFeatureConfigItem("EMAIL_NOTIFICATION", null), server);
                byte[] logo;
                // A blank bitmap encoded as PNG gives real image bytes for the logo; the bitmap is
                // disposed once it has been encoded.
                using (var bitmap = new Bitmap(166, 60))
                {
                    logo = bitmap.ToByteArray(ImageFormat.Png);
                }

                // Each call builds a fresh view model and bean, so the second one reads what the
                // server has stored rather than what the first one holds.
                async Task<PaymentSystemSettingsViewModel> Open()
                {
                    var viewModel = new EditPaymentSystemSettingsActionLogic(new BLBaseGUID("payment-system-card"), server).CreateViewModel(out var bean);
                    var loaded = new TaskCompletionSource<bool>();
                    bean.OnLoadCompleted += ok => loaded.TrySetResult(ok);
                    bean.Load();
                    Assert.True(await loaded.Task);
                    return viewModel;
                }

                // A template must be chosen; the choice and the logo are kept, and shown again.
                var first = await Open();
                Assert.True(first.EmailNotificationsEnabled);
                Assert.False(first.Validate());
                first.PlayerApprovedViewModel.SelectedKey = new BLBaseGUID("email-template-deposit-approved");
                first.UploadImageViewModel.Image = logo;
                Assert.True(await ReportsSession.Save(first));

                var second = await Open();
                Assert.Equal(new BLBaseGUID("email-template-deposit-approved"), second.PlayerApprovedViewModel.SelectedKey);
                Assert.Equal(logo, second.UploadImageViewModel.Image);
                // The second save leaves the logo untouched, and the list row's icon still holds
                // the original bytes.
                Assert.True(await ReportsSession.Save(second));
                var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Cashier", "Payment systems"));
                Assert.Equal(logo, explorer.Rows.Cast<BLPaymentSystemSettingsRow>().Single(row => row.PaymentSystemTypeName == "Card").Icon.Content);
            }
        }

        [Fact]
        public async Task PaymentSystemFeesAndLimitsKeepOneRowPerEnabledCurrencyPerOperationAndKind()
        {
            await GlobalSession.Login();
            ServerManager.Instance.SetChannel("http://global-fees.test/", new GameServer());
            var server = await ReportsSession.LoginAt("http://global-fees.test/");
            // The bean is used directly, without a view model, for its repository, operations and
            // enabled currencies.
            var bean = new PaymentSystemSettingsBean(new BLBaseGUID("payment-system-card"), server);
            var loaded = new TaskCompletionSource<bool>();
            bean.OnLoadCompleted += ok => loaded.TrySetResult(ok);
            bean.Load();
            Assert.True(await loaded.Task);

            // Nothing kept yet: one zero row per enabled currency.
            var depositFees = new FeesFromPlayersViewModel(bean.FeesAndLimitsRepository, bean.TransactionOperations.Deposit, bean.EnabledCurrencyCodes);
            await depositFees.Load();
            Assert.Equal(new[] { "USD", "EUR" }, depositFees.Fees.Select(fee => fee.Currency));
            Assert.All(depositFees.Fees, fee => Assert.Equal((0m, 0m), (fee.Percent, fee.FixedAmount)));
            depositFees.Fees[0].Percent = 2.5m;
            depositFees.Fees[0].FixedAmount = 1m;
            Assert.True(await ReportsSession.Save(depositFees));
            // A fresh view model shows that the values came back from the server, not from the
            // first instance.
            var reloaded = new FeesFromPlayersViewModel(bean.FeesAndLimitsRepository, bean.TransactionOperations.Deposit, bean.EnabledCurrencyCodes);
            await reloaded.Load();
            Assert.Equal((2.5m, 1m), (reloaded.Fees[0].Percent, reloaded.Fees[0].FixedAmount));
            var withdrawalFees = new FeesFromPlayersViewModel(bean.FeesAndLimitsRepository, bean.TransactionOperations.Withdrawal, bean.EnabledCurrencyCodes);
            await withdrawalFees.Load();
            // Fees are stored per operation, so the withdrawal fee for USD stays zero.
            Assert.Equal(0m, withdrawalFees.Fees[0].Percent);

            // Deposit and cashout limits are kept apart.
            var depositLimits = new PaymentSystemLimitsViewModel(bean.FeesAndLimitsRepository, PaymentSystemFeesAndLimitsRepository.DEPOSIT_LIMITS, bean.EnabledCurrencyCodes);
            await depositLimits.Load();
            // Index 1 is EUR, the second enabled currency.
            depositLimits.Limits[1].Minimum = 10m;
            depositLimits.Limits[1].Maximum = 500m;
            Assert.True(await ReportsSession.Save(depositLimits));
            var cashoutLimits = new PaymentSystemLimitsViewModel(bean.FeesAndLimitsRepository, PaymentSystemFeesAndLimitsRepository.CASHOUT_LIMITS, bean.EnabledCurrencyCodes);
            await cashoutLimits.Load();
            // The cash-out limit for EUR is untouched by the deposit save.
            Assert.Equal(0m, cashoutLimits.Limits[1].Maximum);
            // Reloading the same view model replaces its rows with the stored ones.
            await depositLimits.Load();
            Assert.Equal(("EUR", 10m, 500m), (depositLimits.Limits[1].Currency, depositLimits.Limits[1].Minimum, depositLimits.Limits[1].Maximum));

            // An unknown payment system: the server refuses, the rows stay at zero and the save fails.
            var unknown = new PaymentSystemLimitsViewModel(new PaymentSystemFeesAndLimitsRepository(new BLBaseGUID("payment-system-none"), server),
                PaymentSystemFeesAndLimitsRepository.CASHOUT_LIMITS, new[] { "USD" });
            await unknown.Load();
            Assert.Equal(0m, unknown.Limits.Single().Maximum);
            Assert.False(await ReportsSession.Save(unknown));
        }
    }
}
