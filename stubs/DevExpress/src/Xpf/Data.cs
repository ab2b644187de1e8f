// Stand-in for DevExpress WPF data summaries (DevExpress.Xpf.Data): only the members this program calls.
namespace DevExpress.Xpf.Data
{
    /// <summary>
    /// A summary over one property of the rows.
    /// </summary>
    public class SummaryDefinition
    {
        /// <summary>
        /// The property the summary is computed over.
        /// </summary>
        public string PropertyName { get; set; }
    }
}
