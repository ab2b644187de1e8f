/*
 * Code-behind for the busted-player animation editor control. It exposes Caption as a dependency
 * property, so a hosting view can set or bind the label text on each use.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.View
{
    public partial class BustedPlayerAnimationKoTournamentsView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so its default is null and changes run no callback.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(
                nameof(Caption),
                typeof(string),
                typeof(BustedPlayerAnimationKoTournamentsView)
            );

        public BustedPlayerAnimationKoTournamentsView()
        {
            InitializeComponent();
        }

        public string Caption
        {
            get => (string) GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
    }
}
