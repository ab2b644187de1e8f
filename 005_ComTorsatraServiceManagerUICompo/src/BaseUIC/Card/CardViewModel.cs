/*
 * Holds the state of one object card window. SetObject decides whether the card is read-only,
 * passes that flag to the layout items view model, sets the caption and loads the object's layout.
 * Save writes the edited layout back, runs the object's own verification if it has one, and then
 * hands persistence to the SaveCall subscriber, passing the awaited result to OnSave.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card
{
    public class CardViewModel : AsyncSaveViewModel, ICardViewModel
    {
        #region Fields

        private string caption;
        #endregion

        #region Events

        public event Func<CardViewModel, Task<bool>> SaveCall;
        #endregion

        #region Constructor

        public CardViewModel(CardLayoutItemsViewModel cardLayoutItemsViewModel)
        {
            CardLayoutItemsViewModel = cardLayoutItemsViewModel;
        }
        #endregion

        #region Public Properties

        public CardLayoutItemsViewModel CardLayoutItemsViewModel { get; }

        public string Caption { get => caption; private set => SetPropertyValue(ref caption, value); }

        
        public bool EnableCopyAndExportData => CardLayoutItemsViewModel.EnableCopyAndExportData;
        
        public object DisplayedObject => CardLayoutItemsViewModel.ViewedObject;

        #endregion 
        #region Public Methods

        public void SetObject(BLBase obj, bool isReadOnly)
        {
            var reportObject = (IReportObject)obj;
            // The card is read-only if the caller asks for it or if reflection reports the object
            // as read-only; saving is enabled only in the other case.
            IsReadOnly = isReadOnly || ReflectionManager.IsReadOnlyObject(reportObject);
            CardLayoutItemsViewModel.IsReadOnly = IsReadOnly;
            SaveEnabled = !IsReadOnly;

            //init object layout model
            var layoutModel = new ObjectLayoutEditorsModel(reportObject);
            Caption = reportObject != null ? reportObject.GetCaption() : obj.ToString();
            CardLayoutItemsViewModel.LoadObject(layoutModel);
        }

        public bool IsChanged => CardLayoutItemsViewModel.IsChanged;

        #endregion

        #region Private Methods

        private bool ValidateObject()
        {
            var vObj = CardLayoutItemsViewModel.ViewedObject as IBizObjectVerificator;
            if (vObj == null) return true;
            // Any non-empty error list is shown to the user as one message and stops the save; a
            // null or empty list counts as valid.
            var errors = vObj.Verify();
            if (errors != null && errors.Any())
            {
                MessageHelper.ShowErrorMessage(errors.GetStringFromList());
                return false;
            }
            return true;
        }

        protected override async Task Save()
        {
            // Order matters here. The layout is saved into the object before validation so that
            // Verify sees the edited values. With no SaveCall subscriber nothing is persisted and
            // OnSave is not called.
            if (IsReadOnly) return;
            //save layout
            CardLayoutItemsViewModel.Save();

            if (ValidateObject() == false)
                return;
            if (SaveCall == null) return;
            OnSave(await SaveCall(this));
        }

        #endregion
    }
}
