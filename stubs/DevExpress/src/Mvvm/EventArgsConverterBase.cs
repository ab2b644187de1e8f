// Stand-in for DevExpress MVVM event-argument converters (DevExpress.Mvvm.UI): only the members this program calls.
using System;
using System.Windows.Markup;

namespace DevExpress.Mvvm.UI
{
    /// <summary>
    /// Turns an event's sender and arguments into a command parameter.
    /// </summary>
    public interface IEventArgsConverter
    {
        /// <summary>
        /// Returns the command parameter for the event.
        /// </summary>
        object Convert(object sender, object args);
    }

    /// <summary>
    /// Base of converters for events whose arguments are of type TArgs; usable as a XAML markup extension.
    /// </summary>
    public abstract class EventArgsConverterBase<TArgs> : MarkupExtension, IEventArgsConverter
    {
        /// <summary>
        /// Returns the command parameter for the event.
        /// </summary>
        protected abstract object Convert(object sender, TArgs args);

        /// <summary>
        /// Returns this converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        object IEventArgsConverter.Convert(object sender, object args)
        {
            return args is TArgs typed ? Convert(sender, typed) : null;
        }
    }
}
