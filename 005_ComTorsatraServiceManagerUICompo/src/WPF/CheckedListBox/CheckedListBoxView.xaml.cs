/*
 * Code-behind for a user control that exposes one bindable Caption string, held in a dependency
 * property so XAML can bind or style it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.CheckedListBox
{
    public partial class CheckedListBoxView : UserControl
    {
        #region Static Fields

        /// <summary>
        /// Registered without metadata, so Caption defaults to null and a change raises no
        /// callback.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(CheckedListBoxView));

        #endregion

        #region Constructors

        public CheckedListBoxView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Properties

        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        #endregion
    }
}
