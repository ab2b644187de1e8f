/*
 * Provides the fakes that the UI component tests run against. It has a server with a fixed name,
 * and a session with invariant formatting and a settable faces-admin flag. Player is a business
 * object whose attributes drive the layout fields and report columns. The navigation service
 * records each call as text. The second namespace block adds simple formatter, property
 * descriptor, money and currency-export implementations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    internal class TestServer : IServer
    {
        public string ServerName => "test";

        public string Url => "http://127.0.0.1:1/";

        public override string ToString() => ServerName;
    }

    internal class TestSession : ISessionEnvironment
    {
        public IFormatProvider FormatProvider => System.Globalization.CultureInfo.InvariantCulture;

        public IComparer<ISummableValueKey> MoneyComparer => null;

        /// <summary>
        /// Copy and export stay allowed unless a test turns them off.
        /// </summary>
        public bool EnableCopyAndExportData { get; set; } = true;

        /// <summary>
        /// The report data tests set this to true to check that link cells are hidden.
        /// </summary>
        public bool FacesAdminLoggedIn { get; set; }
    }

    /// <summary>
    /// A report row as the program's reports define them: attributes on its properties.
    /// </summary>
    internal class Player : BLBase, IReportObject, IBizObjectVerificator
    {
        public Player(IServer server) : base(server)
        {
        }

        /// <summary>
        /// Login and Active share the Account category with the same order value, so the layout
        /// shows them as one group.
        /// </summary>
        [DisplayText("Login")]
        [OrderedCategory("Account", 1)]
        public string Login { get; set; }

        [OrderedCategory("Account", 1)]
        public bool Active { get; set; }

        /// <summary>
        /// Created has a display text but no category, so it stays outside the Account group.
        /// </summary>
        [DisplayText("Created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// Because of this edit mask, report cells show the role masked.
        /// </summary>
        [EditMaskString(EditMaskKeys.RoleGuid)]
        public string Role { get; set; }

        /// <summary>
        /// Report data treats this value as a link cell only because of this attribute.
        /// </summary>
        [ShowLinkButton]
        public LinkValue Awards { get; set; }

        /// <summary>
        /// Not browsable, so neither layouts nor reports show it. Verify returns this same list, so
        /// anything added to it becomes a verification error.
        /// </summary>
        [Browsable(false)]
        public List<string> Errors { get; } = new List<string>();

        public string GetCaption() => "Player " + Login;

        /// <summary>
        /// Not browsable and built from Login, so two players with the same Login give the same
        /// string.
        /// </summary>
        [Browsable(false)]
        public string GuidString => "p-" + Login;

        public string[] GetCommonTopProperties() => new string[0];

        public string[] GetOrderProperties() => new string[0];

        public string[] GetCommonBottomProperties() => new string[0];

        public ICollection<string> Verify() => Errors;
    }

    internal class TestNavigation : INavigationService
    {
        /// <summary>
        /// Each call appends a short kind:detail entry in call order, for tests to compare as a
        /// whole.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        /// <summary>
        /// No value is ever treated as a root object.
        /// </summary>
        public bool IsRootObject(ILinkValue value) => false;

        public void CallDefaultAction(IReadOnlyList<BLBase> objects) => Calls.Add("default:" + objects.Count);

        public void OpenObjects(IReadOnlyList<BLBase> objects) => Calls.Add("open:" + objects.Count);

        /// <summary>
        /// Records the name of the property the explorer was opened for.
        /// </summary>
        public void OpenExplorer(IReadOnlyList<BLBase> objects, PropertyDescriptor pdc) => Calls.Add("explorer:" + pdc.Name);

        public void OpenLink(IReadOnlyList<BLBase> objects, string linkKey) => Calls.Add("link:" + linkKey);
    }
}

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    using System.Drawing;
    using Com.Torsatra.ServiceManager.BaseUI.Formatters;
    using Com.Torsatra.ServiceManager.BaseUI.Property;

    /// <summary>
    /// A formatter built from a function, as report descriptors configure them.
    /// </summary>
    internal class Formatter<T> : IValuePropertyFormatter<T>
    {
        /// <summary>
        /// Format ignores the context and applies this function. FormatNull returns nullValue,
        /// which is default(T) unless given.
        /// </summary>
        private readonly Func<object, T> format;
        private readonly T nullValue;

        public Formatter(Func<object, T> format, T nullValue = default(T))
        {
            this.format = format;
            this.nullValue = nullValue;
        }

        public T Format(object value, object context) => format(value);

        public T FormatNull(object context) => nullValue;
    }

    /// <summary>
    /// A settable implementation of the descriptor interface, with no behaviour of its own.
    /// </summary>
    internal class TestPropertyDescriptor : IPropertyDescriptor
    {
        public IServersTextFormatter DisplayTextFormatter { get; set; }

        public IServersTextFormatter DescriptionFormatter { get; set; }

        public IServersTextFormatter OrderedCategoryTextFormatter { get; set; }

        public IValuePropertyFormatter<object> ValueFormatter { get; set; }

        public IValuePropertyFormatter<string> ValueDescriptionFormatter { get; set; }

        public IValuePropertyFormatter<Color?> ColorFormatter { get; set; }

        public IValuePropertyFormatter<FontStyle?> FontStyleFormatter { get; set; }

        public IValuePropertyFormatter<Image> IconFormatter { get; set; }

        public IValuePropertyFormatter<ProgressValue> ProgressValueFormatter { get; set; }

        public bool IsMemo { get; set; }

        public bool IsHtml { get; set; }

        public bool IsValueDescriptionHtml { get; set; }

        public bool IsRightIcon { get; set; }

        public bool IsSparkline { get; set; }

        public string ResourcesPath { get; set; }

        public string ValueTemplateKey { get; set; }

        public string ValueDescriptionTemplateKey { get; set; }
    }

    internal class Money : IMoney
    {
        public Money(decimal value, string currency)
        {
            Value = value;
            Currency = currency;
        }

        public string Currency { get; }

        public decimal Value { get; }

        /// <summary>
        /// The currency string serves as the key that separates money of different types.
        /// </summary>
        public IComparable MoneyType => Currency;

        public bool IsZero => Value == 0;

        /// <summary>
        /// Adds only the amounts and keeps the currency of this instance.
        /// </summary>
        public IMoney Add(IMoney money) => new Money(Value + money.Value, Currency);

        public IMoney Clone(decimal value) => new Money(value, Currency);

        public object Clone() => Clone(Value);

        /// <summary>
        /// Compares amounts only; obj must be an IMoney, or the cast throws.
        /// </summary>
        public int CompareTo(object obj) => Value.CompareTo(((IMoney)obj).Value);

        /// <summary>
        /// Prints the amount in the provider's format, a space and the currency, so 5 with USD
        /// gives 5 USD.
        /// </summary>
        public string ToString(IFormatProvider provider) => Value.ToString(provider) + " " + Currency;

        /// <summary>
        /// The format string is ignored, and only the provider is used.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) => ToString(formatProvider);
    }

    internal class CurrencyFormatter : IMoneyExportFormatter
    {
        /// <summary>
        /// The money must be a Money, or the cast throws. The pocket code is always empty.
        /// </summary>
        public string FormatCurrencyCode(IMoney money) => ((Money)money).Currency;

        public string FormatPocketCode(IMoney money) => string.Empty;
    }
}
