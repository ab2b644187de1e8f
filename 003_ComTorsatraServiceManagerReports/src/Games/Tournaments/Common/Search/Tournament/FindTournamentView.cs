/*
 * Shows tournament search results in a DevExpress popup with a single HTML-formatted Description
 * column. The popup is at least 520 pixels wide and keeps the popup control's current height, and
 * the chosen item is shown using the row's ToString text.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Single;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament
{
    internal class FindTournamentView : FindSingleObjectView<FoundTournamentRow>
	{
        public FindTournamentView(PopupContainerEdit popupContainerEdit): base(popupContainerEdit)
		{
			AddHtmlColumn("Description");
        }

        protected override Size GetPopupFormMinSize()
        {
            return new Size(520, this.ResultContent.PopupControl.Height);
        }

        protected override string SelectedToString(FoundTournamentRow selected)
        {
            return selected.ToString();
        }
    }
}
