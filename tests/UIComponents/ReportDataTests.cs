/*
 * Tests report data that turns business objects into DataTable rows and timeline items. ReportData
 * is built from a row type, servers, a navigation service and a session. ApplyData re-reads the
 * objects into their existing rows. Link cells and default actions go to the navigation service,
 * whose recorded calls are checked. FormattedObjectUtils wraps a raw value together with its
 * display text, and a TimelineReportData subclass maps each Player to a timeline item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    /// <summary>
    /// Report grid data and cell values, timeline data.
    /// </summary>
    public class ReportDataTests
    {
        private class PlayerTimeline : TimelineReportData
        {
            /// <summary>
            /// Each timeline gets its own fake server, navigation and session rather than the
            /// shared server.
            /// </summary>
            public PlayerTimeline() : base(typeof(Player), new[] { new TestServer() }, new TestNavigation(), new TestSession())
            {
            }

            protected override TimelineItem CreateTimelineItem(BLBase obj)
            {
                var player = (Player)obj;
                // The Role is passed as both arguments of the category, and each item lasts one
                // hour from Created, with Login as its caption.
                return new TimelineItem(player, new TimelineCategory(player.Role, player.Role), player.Created, player.Created.AddHours(1), player.Login);
            }
        }

        private static readonly TestServer server = new TestServer();

        [Fact]
        public void ReportTableHoldsConvertedCellsAndItsRowsObjects()
        {
            var session = new TestSession();
            var data = new ReportData(typeof(Player), new[] { server }, new TestNavigation(), session);
            var ann = new Player(server) { Login = "ann", Role = "admin", Created = DateTime.MinValue };
            data.InitFormatTable();
            data.AddObjects(new[] { ann, new Player(server) { Login = "bob" } });

            var row = data.DataTable.Rows[0];
            Assert.Same(ann, data.GetObject(row));
            // Role carries an edit mask, and its cell is expected to show asterisks instead of the
            // role.
            Assert.Equal("******", row[nameof(Player.Role)]);
            // DateTime.MinValue is stored as DBNull, so the cell is empty.
            Assert.Equal(DBNull.Value, row[nameof(Player.Created)]);
            Assert.False(data.PropertyDescriptors.ContainsKey("StatusState"));

            // The object changes after it was added, and ApplyData refreshes the same DataRow in
            // place, so row already shows zed.
            ann.Login = "zed";
            data.ApplyData();
            Assert.Equal("zed", row[nameof(Player.Login)]);
            // Only Account is reported, the one category declared by the attributes of Player.
            Assert.Equal(new[] { "Account" }, data.GetCategories().Keys);

            data.ClearData();
            Assert.False(data.IsFillTable);
        }

        [Fact]
        public void LinkCellsNeedShowLinkAndAreHiddenFromFacesAdmins()
        {
            var session = new TestSession();
            var navigation = new TestNavigation();
            var data = new ReportData(typeof(Player), new[] { server }, navigation, session);
            var ann = new Player(server) { Awards = new LinkValue(3, true) };

            // A link cell needs the ShowLinkButton attribute and a LinkValue such as (3, true).
            // With (0, false), or while a faces admin is logged in, the cell is not a link.
            Assert.True(data.IsLinkField(nameof(Player.Awards), ann));
            Assert.False(data.IsLinkField(nameof(Player.Login), ann));
            Assert.False(data.IsLinkField(nameof(Player.Awards), new Player(server) { Awards = new LinkValue(0, false) }));
            session.FacesAdminLoggedIn = true;
            Assert.False(data.IsLinkField(nameof(Player.Awards), ann));

            // Opening the Awards link goes to the explorer for that property, and the default
            // action receives the one object.
            data.OpenLink(nameof(Player.Awards), new[] { ann });
            data.CallDefaultAction(new[] { ann });
            Assert.Equal(new[] { "explorer:Awards", "default:1" }, navigation.Calls);
        }

        [Fact]
        public void FormattedCellsSortByRawValueAndShowFormattedText()
        {
            var cells = new[]
            {
                FormattedObjectUtils.CreateFormattedObject(typeof(int), 10, "a"),
                FormattedObjectUtils.CreateFormattedObject(typeof(int), 9, "b")
            };

            // Cells compare by raw value, so 9 with text b sorts before 10 with text a, even
            // though the texts sort the other way.
            var sorted = cells.OrderBy(cell => cell).ToList();

            Assert.Equal(new[] { "b", "a" }, sorted.Select(cell => cell.ToString()));
            Assert.Equal(9, FormattedObjectUtils.GetValue(sorted[0]));
            Assert.Equal(typeof(int), FormattedObjectUtils.GetFormattedObjectInnerType(cells[0].GetType()));
            // Equality also uses the raw value: 10 with text x equals 10 with text a.
            Assert.Equal(FormattedObjectUtils.CreateFormattedObject(typeof(int), 10, "x"), cells[0]);

            // An empty (DBNull) cell sorts first, and cells equal by their text hash alike.
            Assert.Equal(1, ((IComparable)cells[0]).CompareTo(DBNull.Value));
            Assert.Single(new HashSet<object>
            {
                FormattedObjectUtils.CreateFormattedObject(typeof(object), new object(), "x"),
                FormattedObjectUtils.CreateFormattedObject(typeof(object), new object(), "x")
            });
        }

        [Fact]
        public void TimelineOrdersItemsByStartAndSpansAllOfThem()
        {
            var timeline = new PlayerTimeline();
            var day = new DateTime(2026, 1, 10);
            // The objects are added out of order on purpose; the items are expected sorted by
            // Created.
            timeline.AddObjects(new BLBase[]
            {
                new Player(server) { Login = "late", Role = "a", Created = day.AddHours(5) },
                new Player(server) { Login = "early", Role = "b", Created = day },
                new Player(server) { Login = "mid", Role = "a", Created = day.AddHours(2) }
            });

            Assert.Equal(new[] { "early", "mid", "late" }, timeline.TimelineItems.Select(item => item.Caption));
            // Categories follow the order of their first item: early has role b and comes before
            // mid with role a.
            Assert.Equal(new[] { "b", "a" }, timeline.TimelineCategories.Select(category => category.Caption));
            Assert.Equal(day, timeline.StartDate);
            // EndDate is the end of the latest item: late starts at hour 5 and lasts one hour, so
            // the span ends at hour 6.
            Assert.Equal(day.AddHours(6), timeline.EndDate);

            timeline.ClearData();
            Assert.False(timeline.IsFilled);
        }
    }
}
