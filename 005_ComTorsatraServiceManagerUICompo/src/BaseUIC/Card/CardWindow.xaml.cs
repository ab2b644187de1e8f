/*
 * Hosts the card window over a card view model, and supplies a behavior that blocks Ctrl+C and
 * Ctrl+Insert on its element unless the element's data context allows copying and export.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card
{
    public partial class CardWindow : BaseWindow
    {
        public CardWindow(CardViewModel cardViewModel) : base(cardViewModel)
        {
            InitializeComponent();
        }
    }
    
    public class EnableCopyBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewKeyDown += CardWindow_OnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= CardWindow_OnPreviewKeyDown;
        }

        void CardWindow_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The data context is cast directly to ICardViewModel, so it must implement that
            // interface. When copying is allowed, the key press passes through untouched.
            if(((ICardViewModel)AssociatedObject.DataContext).EnableCopyAndExportData)
            {
                return;
            }
            
            // Modifiers must be exactly Control, so Ctrl+Shift+C is not blocked.
            if ((Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C) ||
                (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Insert))
            {
                e.Handled = true;
            }
        }
        
    }
}
