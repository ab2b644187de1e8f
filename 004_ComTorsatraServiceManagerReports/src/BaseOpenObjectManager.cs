/*
 * Opens a business object in a card window, and reuses the window already showing that object
 * instead of creating a second one. Each public OpenObject overload funnels into the private one.
 * That method builds the card view model from the two abstract hooks, wires the close and save
 * handlers, and shows the window. Either way, the window is then stored in OpenedWindowsManager
 * under the object. Closing a card unregisters its saver and drops that entry, so the next open
 * builds a fresh card. Saving uses the shared save action unless a caller passes its own handler.
 */
using System;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value;

namespace Com.Torsatra.ServiceManager.ReportsBase 
{
    public abstract class BaseOpenObjectManager 
    {
        public void OpenObject(BLBase obj, Func<CardViewModel, Task<bool>> onSaveCall)
        {
            // A caller-supplied save handler always opens the card editable, because this overload
            // passes readOnly as false.
            OpenObject(obj, false, onSaveCall);
        }

        public void OpenObject(BLBase obj, bool readOnly = false)
        {
            OpenObject(obj, readOnly, OnCardSaveCall);
        }

        private void OpenObject(BLBase obj, bool readOnly, Func<CardViewModel, Task<bool>> onSaveCall)
        {
            if (obj == null)
                return;

            // A non-null window means the object is already shown, so it is restored from
            // minimized and brought to the front rather than rebuilt.
            CardWindow cardWindow = OpenedWindowsManager.Instance.GetWindow<CardWindow>(obj);

            if (cardWindow == null)
            {
                CardLayoutItemsViewModel layoutItemsViewModel = new CardLayoutItemsViewModel(CreateLayoutItemValueViewModelFactory(), 
                    GetSessionEnvironment(obj.Server));
                CardViewModel cardViewModel = new CardViewModel(layoutItemsViewModel);
                cardViewModel.Closed += OnCardClose;
                cardViewModel.SaveCall += onSaveCall;
                cardViewModel.SetObject(obj, readOnly);

                cardWindow = new CardWindow(cardViewModel);
                cardWindow.Show();
            }
            else
            {
                cardWindow.WindowState = System.Windows.WindowState.Normal;
                cardWindow.Activate();
            }

            // The window is stored again even when it was reused; only the close handler removes
            // the entry.
            OpenedWindowsManager.Instance.StoreWindow(obj, cardWindow);
        }

        private static void OnCardClose(BaseViewModel viewModel)
        {
            CardViewModel cardViewModel = (CardViewModel)viewModel;
            ActionManager.Instance.SaveAction.UnRegisterSaver(cardViewModel.DisplayedObject);
            OpenedWindowsManager.Instance.RemoveWindow(cardViewModel.DisplayedObject);
        }

        private Task<bool> OnCardSaveCall(CardViewModel cardViewModel)
        {
            return SaveObject(cardViewModel.DisplayedObject);
        }

        public Task<bool> SaveObject(object obj)
        {
            return ActionManager.Instance.SaveAction.DoSave((BLBase) obj);
        }

        public void OpenObjectAsync(BLBase obj, bool readOnly)
        {
            // The open is handed to MainManager.Invoke, and readOnly is passed through unchanged.
            MainManager.Invoke(() =>
                               OpenObject(obj, readOnly)
                );
        }

        protected abstract CardLayoutItemValueViewModelFactory CreateLayoutItemValueViewModelFactory();

        protected abstract ISessionEnvironment GetSessionEnvironment(IServer server);
    }
}
