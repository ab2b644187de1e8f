/*
 * Intercepts the Closing event of the card window it is attached to: when the card's view model is
 * editable and has unsaved changes, the user is asked a question, and answering No cancels the
 * close. The handler is added in OnAttached and removed in OnDetaching.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.Properties;
using DevExpress.Mvvm.UI.Interactivity;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card
{
    public class CardClosingBehaviour : Behavior<CardWindow>
    {
        #region Overriden

        protected override void OnAttached()
        {
            AssociatedObject.Closing += OnCardWindowClosing;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Closing -= OnCardWindowClosing;
        }
        #endregion

        #region Private Properties
        private CardViewModel CardViewModel
        {
            // The DataContext is cast directly, so it must be a CardViewModel whenever Closing
            // fires.
            get { return (CardViewModel)AssociatedObject.DataContext; }
        }
        #endregion

        #region Private Methods

        private void OnCardWindowClosing(object sender, CancelEventArgs e)
        {
            if (!CardViewModel.IsReadOnly && CardViewModel.IsChanged &&
                MessageHelper.ShowQuestionMessage(Resources.Q_CARD_CLOSE) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }
        #endregion

    }
}
