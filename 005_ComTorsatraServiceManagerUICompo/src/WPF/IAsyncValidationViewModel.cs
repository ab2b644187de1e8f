using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    /// <summary>
    /// A view model with a check that needs a server call; AsyncValidateSaveViewModel runs it before saving.
    /// </summary>
    public interface IAsyncValidationViewModel {
        /// <summary>
        /// False blocks the save.
        /// </summary>
        Task<bool> RunValidationCall();
    }
}
