/*
 * Checks that the probabilities of all items add up to exactly 100, re-running the check when the
 * item collection changes or when the grid reports an edited cell through
 * OnProbabilityChangedCommand. The result is held in IncorrectProbabilitySum, set through
 * SetPropertyValue. ValidateProperty turns it into an error only while IsSelected is true.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View {
    internal abstract class ProbabilitiesViewModel<T> : MultiSelectionViewModel<T> where T : ProbabilityItemViewModel {
        private bool incorrectProbabilitySum;

        protected ProbabilitiesViewModel() {
            // CollectionChanged fires on adds and removes but not on edits to an existing item's
            // Probability, so the cell-changed command is needed to cover edits.
            Items.CollectionChanged += OnItemsChanged;
            OnProbabilityChangedCommand = new DelegateCommand<CellValueChangedArgs>(OnProbabilityChanged);
        }

        public bool IsSelected { get; set; }

        public bool IncorrectProbabilitySum {
            get { return incorrectProbabilitySum; }
            set { SetPropertyValue(ref incorrectProbabilitySum, value); }
        }

        public ICommand<CellValueChangedArgs> OnProbabilityChangedCommand { get; }

        private void OnItemsChanged(object o, NotifyCollectionChangedEventArgs args) {
            ValidateProbabilitySum();
        }

        private void OnProbabilityChanged(CellValueChangedArgs args) {
            ValidateProbabilitySum();
        }

        private void ValidateProbabilitySum() {
            // Decimal sums are compared exactly: 30, 30 and 40 give 100 and clear the flag, while
            // three items of 33.33 give 99.99 and set it. An empty list sums to 0 and is flagged.
            IncorrectProbabilitySum = Items.Sum(item => item.Probability) != 100;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
            // IsSelected is a plain auto-property, so changing it does not re-run this validation
            // by itself.
            if (!IsSelected) {
                yield break;
            }

            if (propertyName == nameof(IncorrectProbabilitySum) && IncorrectProbabilitySum) {
                yield return new ValidationError("The sum of the probabilities must be equal to 100%", false);
            }
        }
    }
}
