using System.Windows.Forms;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method the runtime calls once as the module loads (net48 does not declare it; the
    /// compiler knows it by name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Com.Torsatra.ServiceManager.Tests.Forms
{
    internal static class ModuleInitializer
    {
        /// <summary>
        /// A WinForms control leaves the test thread's synchronization context as it is, as on the
        /// program's WPF thread (see UiThread).
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepTheThreadsContext()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }
    }
}
