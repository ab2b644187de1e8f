using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    /// <summary>
    /// Base of every view model: property change notification and a read-only flag.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool isReadOnly;

        /// <summary>
        /// Whether the view shows the values without letting them be edited.
        /// </summary>
        public bool IsReadOnly {
            get => isReadOnly;
            set => SetPropertyValue(ref isReadOnly, value);
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged; an equal value changes nothing and gives false.
        /// </summary>
        protected virtual bool SetPropertyValue<T>(ref T currentValue, T value, [CallerMemberName] string propertyName = null) {
            if (EqualityComparer<T>.Default.Equals(currentValue, value)) {
                return false;
            }
            currentValue = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// The name of the property the expression reads, e.g. ExtractPropertyName(() => Name) gives "Name".
        /// </summary>
        protected string ExtractPropertyName<T>(System.Linq.Expressions.Expression<System.Func<T>> propertyExpression) {
            return ((System.Linq.Expressions.MemberExpression)propertyExpression.Body).Member.Name;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
