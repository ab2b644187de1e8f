/*
 * Tests property-descriptor formatters and captions, the progress-bar rule, the export converters
 * with money settings, the file lock check, the changed-value tracking, the HTML tag conversion,
 * the edit mask check and image shrinking. The formatters and converters are built directly and
 * share one static TestServer. Each test asserts the values these helpers return for typical, null
 * and edge inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    /// <summary>
    /// Custom XLS export helpers, cell formatters, WinForms helpers.
    /// </summary>
    public class FormattingAndExportTests
    {
        /// <summary>
        /// Exposes the protected ConvertToNumeric so the test can call it.
        /// </summary>
        private class ProgressRule : CustomFormatConditionRule
        {
            public ProgressRule(IValuePropertyFormatter<ProgressValue> formatter) : base(formatter)
            {
            }

            public decimal? Numeric(object value) => ConvertToNumeric(value);
        }

        private static readonly TestServer server = new TestServer();

        /// <summary>
        /// Pairs a component-model descriptor with the reflection PropertyInfo of the same Player
        /// property.
        /// </summary>
        private static PropDescWrapper Wrapper(string name) =>
            new PropDescWrapper(System.ComponentModel.TypeDescriptor.GetProperties(typeof(Player))[name], typeof(Player).GetProperty(name));

        [Fact]
        public void FormatterHandlesNullsAndBlankTextAndCaptionsFallBackToAttributes()
        {
            // The value formatter returns blank text for any non-null value and "none" for null.
            // No font formatter is set.
            var descriptor = new TestPropertyDescriptor
            {
                ValueDescriptionFormatter = new Formatter<string>(value => "  ", "none"),
                ColorFormatter = new Formatter<Color?>(value => Color.Red)
            };

            Assert.Equal("none", descriptor.GetValueDescription(null, null));
            // Blank formatted text comes back as null.
            Assert.Null(descriptor.GetValueDescription(5, null));
            Assert.Equal(Color.Red, descriptor.GetColor(5, null));
            Assert.Null(descriptor.GetFontStyle(5, null));
            // Even through a null descriptor, the caption comes from the property itself.
            Assert.Equal("Login", ((TestPropertyDescriptor)null).GetDisplayText(Wrapper(nameof(Player.Login)), server));
            Assert.Equal("Account", descriptor.GetOrderedCategoryText(Wrapper(nameof(Player.Login)), server));
        }

        [Fact]
        public void ProgressBarRuleTakesTheFormattedProgressAndColour()
        {
            // Positive ints become a green progress value, and anything else becomes null.
            var rule = new ProgressRule(new Formatter<ProgressValue>(value => (int)value > 0 ? new ProgressValue((int)value, Color.Green) : null));

            Assert.Equal(40m, rule.Numeric(40));
            // The rule takes its back colour from the formatted progress value.
            Assert.Equal(Color.Green, rule.Appearance.BackColor);
            // 0 formats to null, so no number is produced.
            Assert.Null(rule.Numeric(0));
            // A null formatter is rejected.
            Assert.Throws<ArgumentNullException>(() => new ProgressRule(null));
        }

        [Fact]
        public void ExportWritesHtmlAsPlainTextAndSplitsMixedCurrencies()
        {
            var html = new TestPropertyDescriptor { IsHtml = true };
            // An HTML descriptor exports text: <br> becomes a newline and other tags are dropped.
            Assert.Equal("a\nb", new ExportObjectToStringConverter(html).GetData("a<br><b>b</b>").Single().Value);
            Assert.Null(new ExportObjectToStringConverter(html).GetData(null).Single().Value);

            var players = new[] { new PlayerWithBalance(new Money(5, "EUR")), new PlayerWithBalance(new Money(7, "USD")) };
            var balance = new PropDescWrapper(System.ComponentModel.TypeDescriptor.GetProperties(typeof(PlayerWithBalance))["Balance"], typeof(PlayerWithBalance).GetProperty("Balance"));
            // The balances hold two currencies, so the report is not single-currency, and the
            // codes are listed EUR then USD.
            var mixed = new MoneyExportSettings(players, new[] { balance }, new CurrencyFormatter());
            Assert.False(mixed.IsSingleReportCurrency);
            Assert.Equal(new[] { "EUR", "USD" }, mixed.CurrencyCodes);

            var converter = new ExportDataConverterFactory().CreateConverter(typeof(Money), null, mixed);
            // With mixed currencies, a Money value splits into an amount and a code, and the
            // column gets a second caption.
            Assert.Equal(new object[] { 7m, "USD" }, converter.GetData(new Money(7, "USD")).Select(data => data.Value));
            Assert.Equal(new[] { "Balance", "Balance currency" }, ExportCaptionsFactory.CreateCaptions(balance, null, mixed, new[] { server }));

            var single = new MoneyExportSettings(players.Take(1).ToList(), new[] { balance }, new CurrencyFormatter());
            Assert.True(single.IsSingleReportCurrency);
            // With one currency, only one value is exported.
            Assert.Single(new ExportDataConverterFactory().CreateConverter(typeof(Money), null, single).GetData(new Money(5, "EUR")));
        }

        [Fact]
        public void ExportRefusesAFileAnotherProgramHoldsOpen()
        {
            var fileName = Path.GetTempFileName();
            try
            {
                Assert.Null(FileHelper.GetFileOpenErrorMessage(fileName));
                // FileShare.None locks the temp file, so the check must now return a message.
                using (new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Assert.NotNull(FileHelper.GetFileOpenErrorMessage(fileName));
                }
            }
            finally
            {
                // Runs after the stream is closed, even when an assertion fails.
                File.Delete(fileName);
            }
        }

        [Fact]
        public void ChangedValuesAndHtmlTagsAndEditMasks()
        {
            var changed = false;
            // Changed is true once any member reports a change. The lambda reads the local when
            // called, so setting it after Add is seen.
            var values = new ChangedValues(new ChangedValue(() => false));
            Assert.False(values.Changed());
            values.Add(new[] { new ChangedValue(() => changed) });
            changed = true;
            Assert.True(values.Changed());

            // <size> and <color> become <font> tags, and CRLF becomes <br>.
            Assert.Equal("<font size=12>a</font><br>b<font color=red>c</font>",
                DevExpressHtmlTags.ConvertToStandardHtmlTags("<size=12>a</size>\r\nb<color=red>c</color>"));

            var regex = new EditMaskValidator(new ValidityData("[0-9]+", true), false);
            Assert.True(regex.Validate("123"));
            // The whole string must match, so "12a" fails even though it begins with digits.
            Assert.False(regex.Validate("12a"));
        }

        [Fact]
        public void ImagesAreShrunkToFitButNeverEnlarged()
        {
            using (var image = new Bitmap(1000, 400))
            {
                image.SetResolution(96, 96);
                // 1000×400 in a 500×500 box scales by min(0.5, 1.25) = 0.5, giving 500×200.
                var resized = ImageUtils.Resize(image, 500, 500);
                Assert.Equal(new Size(500, 200), resized.Size);
                // An image that already fits is returned as the same instance, never enlarged.
                Assert.Same(image, ImageUtils.Resize(image, 1000, 1000));
            }
            using (var indexed = new Bitmap(1000, 400, PixelFormat.Format8bppIndexed))
            {
                indexed.SetResolution(96, 96);
                // An indexed pixel format is shrunk the same way.
                Assert.Equal(new Size(500, 200), ImageUtils.Resize(indexed, 500, 500).Size);
            }
        }

        /// <summary>
        /// Balance is typed IMoney, and MoneyExportSettings reads it to find the currencies.
        /// </summary>
        private class PlayerWithBalance : BLBase
        {
            public PlayerWithBalance(IMoney balance) : base(server)
            {
                Balance = balance;
            }

            public IMoney Balance { get; }
        }
    }
}
