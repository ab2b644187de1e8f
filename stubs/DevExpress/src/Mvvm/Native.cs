// Stand-in for the DevExpress.Mvvm.Native namespace: the program imports it without using a type from it.
namespace DevExpress.Mvvm.Native
{
    /// <summary>
    /// Holds nothing; it only makes the namespace exist for the files that import it.
    /// </summary>
    public static class MvvmNativeNamespace
    {
    }
}
