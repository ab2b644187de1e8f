// Stand-in for DevExpress MVVM grid command arguments (DevExpress.Mvvm.Xpf): only the members this program calls.
namespace DevExpress.Mvvm.Xpf
{
    /// <summary>
    /// Tells a command which cell value changed.
    /// </summary>
    public class CellValueChangedArgs
    {
        /// <summary>
        /// Creates the arguments for a changed cell.
        /// </summary>
        public CellValueChangedArgs(object item, string fieldName, object value)
        {
            Item = item;
            FieldName = fieldName;
            Value = value;
        }

        /// <summary>
        /// The row object whose cell changed.
        /// </summary>
        public object Item { get; }

        /// <summary>
        /// The field (column) of the changed cell.
        /// </summary>
        public string FieldName { get; }

        /// <summary>
        /// The cell's new value.
        /// </summary>
        public object Value { get; }
    }

    /// <summary>
    /// Asks a command to validate a new cell value; the command sets Result when the value is not valid.
    /// </summary>
    public class RowCellValidationArgs
    {
        /// <summary>
        /// Creates the arguments for one cell.
        /// </summary>
        public RowCellValidationArgs(int sourceIndex, string fieldName, object newValue)
        {
            SourceIndex = sourceIndex;
            FieldName = fieldName;
            NewValue = newValue;
        }

        /// <summary>
        /// The index of the row in the items source.
        /// </summary>
        public int SourceIndex { get; }

        /// <summary>
        /// The field (column) of the cell.
        /// </summary>
        public string FieldName { get; }

        /// <summary>
        /// The value to validate.
        /// </summary>
        public object NewValue { get; }

        /// <summary>
        /// The error found, or null when the value is valid.
        /// </summary>
        public ValidationErrorInfo Result { get; set; }
    }

    /// <summary>
    /// The steps of a custom summary.
    /// </summary>
    public enum SummaryProcess
    {
        /// <summary>Before the first row.</summary>
        Start,
        /// <summary>Once per row.</summary>
        Calculate,
        /// <summary>After the last row.</summary>
        Finalize
    }

    /// <summary>
    /// One step of a custom summary computed by a command.
    /// </summary>
    public class RowSummaryArgs
    {
        /// <summary>
        /// Creates the arguments for one step.
        /// </summary>
        public RowSummaryArgs(SummaryProcess summaryProcess, object summaryItem, object item, object fieldValue, object totalValue)
        {
            SummaryProcess = summaryProcess;
            SummaryItem = summaryItem;
            Item = item;
            FieldValue = fieldValue;
            TotalValue = totalValue;
        }

        /// <summary>
        /// The step.
        /// </summary>
        public SummaryProcess SummaryProcess { get; }

        /// <summary>
        /// The summary definition being computed.
        /// </summary>
        public object SummaryItem { get; }

        /// <summary>
        /// The row object of the Calculate step.
        /// </summary>
        public object Item { get; }

        /// <summary>
        /// The row's value of the summary's field in the Calculate step.
        /// </summary>
        public object FieldValue { get; }

        /// <summary>
        /// The running total.
        /// </summary>
        public object TotalValue { get; set; }
    }

    /// <summary>
    /// Asks a command to get or set the value of an unbound cell.
    /// </summary>
    public class UnboundColumnRowArgs
    {
        /// <summary>
        /// Creates the arguments; isGetData tells a read from a write.
        /// </summary>
        public UnboundColumnRowArgs(int sourceIndex, string fieldName, bool isGetData, object value)
        {
            SourceIndex = sourceIndex;
            FieldName = fieldName;
            IsGetData = isGetData;
            Value = value;
        }

        /// <summary>
        /// The index of the row in the items source.
        /// </summary>
        public int SourceIndex { get; }

        /// <summary>
        /// The unbound field.
        /// </summary>
        public string FieldName { get; }

        /// <summary>
        /// True when the grid reads the value.
        /// </summary>
        public bool IsGetData { get; }

        /// <summary>
        /// True when the grid writes the value.
        /// </summary>
        public bool IsSetData => !IsGetData;

        /// <summary>
        /// The value read or written.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// How serious a validation error is.
    /// </summary>
    public enum ValidationErrorType
    {
        /// <summary>The value is rejected.</summary>
        Critical,
        /// <summary>The value is accepted with a warning.</summary>
        Warning
    }

    /// <summary>
    /// A validation error: its text and how serious it is.
    /// </summary>
    public class ValidationErrorInfo
    {
        /// <summary>
        /// Creates an error.
        /// </summary>
        public ValidationErrorInfo(string errorContent, ValidationErrorType errorType)
        {
            ErrorContent = errorContent;
            ErrorType = errorType;
        }

        /// <summary>
        /// The error text.
        /// </summary>
        public string ErrorContent { get; }

        /// <summary>
        /// How serious the error is.
        /// </summary>
        public ValidationErrorType ErrorType { get; }
    }
}
