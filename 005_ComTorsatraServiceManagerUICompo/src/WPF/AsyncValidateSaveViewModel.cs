/*
 * Runs asynchronous validation across this view model and every view model reachable from its
 * public properties, then the synchronous Validate pass, and saves only when both succeed.
 * FindAllViewModels builds the list of reachable models depth first. RunValidationCalls then
 * starts the async check of each one that implements IAsyncValidationViewModel and waits for all
 * of them together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public abstract class AsyncValidateSaveViewModel : AsyncSaveViewModel {
        protected override async Task SaveInternal() {
            var validationSucceeded = await RunValidationCalls();
            // Validate() is evaluated before the async result is tested, so synchronous errors are
            // still shown when an async check failed.
            if (Validate() && validationSucceeded) {
                await Save();
            }
        }

        private async Task<bool> RunValidationCalls() {
            var allViewModels = new List<BaseViewModel>();
            FindAllViewModels(this, allViewModels);
            var allAsyncValidationViewModels = allViewModels.OfType<IAsyncValidationViewModel>().ToList();
            if (allAsyncValidationViewModels.Any() == false) {
                return true;
            }

            // All checks run concurrently. The pass succeeds only if every one returns true, and a
            // faulted check makes the await throw.
            var allResults = await Task.WhenAll(allAsyncValidationViewModels.Select(viewModel => viewModel.RunValidationCall()).ToList());
            return allResults.All(result => result);
        }

        private static void FindAllViewModels(BaseViewModel viewModel, List<BaseViewModel> allViewModels) {
            // Skipping models already collected keeps cycles between parent and child view models
            // from recursing forever.
            if (allViewModels.Contains(viewModel)) {
                return;
            }
            allViewModels.Add(viewModel);

            var viewModelProps = BaseValidateViewModel.GetProperties(viewModel);
            foreach (var viewModelProp in viewModelProps) {
                var propValue = viewModelProp.GetValue(viewModel);
                if (propValue is BaseViewModel baseViewModelProp) {
                    FindAllViewModels(baseViewModelProp, allViewModels);
                    continue;
                }

                if (propValue is IEnumerable<BaseViewModel> baseViewModelEnum) {
                    foreach (var child in baseViewModelEnum) {
                        if (child != null) {
                            FindAllViewModels(child, allViewModels);
                        }
                    }
                }
            }
        }
    }
}
