// Stand-in for the DevExpress WPF look-up editor (DevExpress.Xpf.Grid.LookUp): only the members this program calls.
namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>
    /// An editor that picks its value from a drop-down list.
    /// </summary>
    public class LookUpEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
    }
}
