/*
 * Builds two display texts for one found tournament. Description is HTML-like markup with a gray
 * type label, the bold cost or freeroll text, the name and a gray short id, followed by a smaller
 * second line with the status and the local start date. ToString returns a one-line text. A second
 * constructor makes a bare ticket row that carries only a Description.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.FindObjects;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.FindTournament;
using System;
using System.Text;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament
{
	internal class FoundTournamentRow
	{
		private readonly string shortDescription;

		public FoundTournamentRow(BLBaseGUID id)
		{
			// Tournament stays null for rows made this way, and ToString returns null because
			// shortDescription is never set.
			Description = string.Format("Ticket to #{0}", id);
		}

		public FoundTournamentRow(BLFoundTournament tournament)
		{
			var server = tournament.Server;
			var format = SessionDataCache.Instance[server].ServerFormatProvider;
			this.Tournament = tournament;

			var shortDescription = new StringBuilder();
			var longDescription = new StringBuilder();

			if(tournament.TourneyType.HasValue)
			{
				var typeDescription = TournamentTypeDescription.Convert(tournament.TourneyType.Value);
				shortDescription.AppendFormat("<color=gray>{0}</color>", typeDescription);
				shortDescription.Append(" ");
			}

			// A total cost of zero or less shows the freeroll resource text instead of a formatted
			// amount.
			var cost = this.Tournament.TotalCost.Value > 0M
				? this.Tournament.TotalCost.ToString(format)
				: Resources.FREEROLL;

			shortDescription.AppendFormat("<b>{0}</b>", cost);
			shortDescription.Append(" ");
			shortDescription.Append(tournament.Name);

			// longDescription starts as a copy of the type, cost and name markup built so far.
			longDescription.Append(shortDescription);

			this.shortDescription = shortDescription.ToString();

			longDescription.Append(" \u2014 ");
			shortDescription.Append(" ");

			var id = string.Format("<color=gray>{0}</color>", "#" + tournament.Guid.ToShortString());
			shortDescription.AppendFormat(id);

			shortDescription.Append("<br>");

			shortDescription.AppendFormat("<size={0}>", -1);
			if(tournament.StatusName != null)
				shortDescription.Append(tournament.StatusName);

			if(this.Tournament.StartDate.HasValue)
			{
				shortDescription.Append(", ");

				var startDate = GetStartDate();
				shortDescription.Append(startDate);
				longDescription.Append(startDate);
				longDescription.Append(" ");
			}
			shortDescription.Append("</size>");

			longDescription.Append(id);

			// The ToString text becomes the type, cost and name, then " — ", then the start date
			// if known, then the gray #id.
			this.shortDescription = longDescription.ToString();

			this.Description = shortDescription.ToString();
		}

		private string GetStartDate()
		{
#pragma warning disable CA3011 // Review code for DLL injection vulnerabilities
			// The start date is converted to local time by TimeZoneManager and formatted by
			// FoundTournamentDateFormatProvider.
			var startDate = string.Format(new FoundTournamentDateFormatProvider(),
                                          "{0}", TimeZoneManager.Instance.GetLocal(this.Tournament.StartDate));
#pragma warning restore CA3011 // Review code for DLL injection vulnerabilities

			return startDate;
		}

		public BLFoundTournament Tournament { get; }

		public string Description { get; }

		public override string ToString()
		{
			return this.shortDescription;
		}
	}
}
