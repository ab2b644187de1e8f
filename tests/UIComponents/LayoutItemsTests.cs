/*
 * Exercises the layout view models that build editable fields from the properties of a Player. The
 * filter layout loads an object through ObjectLayoutEditorsModel, groups fields by their category
 * attribute, tracks edits against the loaded values, saves them back and reloads from another
 * object of the same type. A custom factory swaps in lockable fields to show that locking one
 * field changes the others. The tests also cover the password and duration editors, and a card
 * list that fills from business objects and reports selection changes. All tests share one
 * TestServer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Password;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.TimeSpanEdit;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Filter;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.SingleObject;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutEditorsControl;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Bool;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    /// <summary>
    /// Filter and layout panels, object card, card lists.
    /// </summary>
    public class LayoutItemsTests
    {
        /// <summary>
        /// A value view model that can be locked. UserLocks stands in for a user toggling the lock:
        /// it sets Locked and then raises LockedStateChanged with the enabled flag, which is the
        /// event the filter listens to.
        /// </summary>
        private class LockField : SimpleValueLayoutItemValueViewModel<object>, ILockedStateLayoutItemValueViewModel
        {
            public bool Locked { get; set; }

            public event Action<ILayoutItemValueViewModel, bool> LockedStateChanged;

            public void UserLocks(bool locked, bool enabled)
            {
                Locked = locked;
                LockedStateChanged?.Invoke(this, enabled);
            }
        }

        /// <summary>
        /// Returns a LockField for Login and Role and the default editor for every other property,
        /// so a loaded Player gives the filter exactly two lockable fields.
        /// </summary>
        private class LockFactory : LayoutItemValueViewModelFactory
        {
            public override ILayoutItemValueViewModel Create(DescWrapper propDesc, object value, IServer server, ValidityData validityData)
            {
                return propDesc.Name == nameof(Player.Login) || propDesc.Name == nameof(Player.Role) ? new LockField() : base.Create(propDesc, value, server, validityData);
            }
        }

        /// <summary>
        /// The smallest concrete card list over Player rows; the base class only needs a way to
        /// create the per-object report view model.
        /// </summary>
        private class PlayerList : SingleObjectsListReportViewModel<SingleObjectReportViewModel<Player>, Player>
        {
            protected override SingleObjectReportViewModel<Player> CreateSingleObjectReportViewModel() => new SingleObjectReportViewModel<Player>();
        }

        private static readonly TestServer server = new TestServer();

        /// <summary>
        /// Flattens the layout by one level: group items contribute their children, and any other
        /// item contributes itself. Groups nested deeper than that are not expanded.
        /// </summary>
        private static IEnumerable<LayoutItemViewModel> Fields(LayoutItemsViewModel layout) =>
            layout.Items.SelectMany(item => item is GroupLayoutItemViewModel group ? (IEnumerable<LayoutItemViewModel>)group.Items : new[] { (LayoutItemViewModel)item });

        /// <summary>
        /// Single throws when no field, or more than one field, has the caption, so a wrong caption
        /// fails the test at once.
        /// </summary>
        private static ILayoutItemValueViewModel Field(LayoutItemsViewModel layout, string caption) =>
            Fields(layout).Single(item => item.Caption == caption).ValueViewModel;

        [Fact]
        public void LayoutGroupsFieldsByOrderedCategoryAndTracksChangesUntilSaved()
        {
            var player = new Player(server) { Login = "ann", Active = true };
            var filter = new FilterLayoutItemsViewModel(new LayoutItemValueViewModelFactory());
            var changes = new List<bool>();
            filter.ValuesChanged += (sender, changed) => changes.Add(changed);
            // Login and Active share the Account category, so they form one group. Errors is not
            // browsable and gets no field.
            filter.LoadObject(new ObjectLayoutEditorsModel(player));

            var group = filter.Items.OfType<GroupLayoutItemViewModel>().Single();
            Assert.Equal("Account", group.Caption);
            Assert.Equal(new[] { "Login", "Active" }, group.Items.Select(item => item.Caption));
            // The category group is expected as the last top-level item, after the ungrouped
            // fields such as Created.
            Assert.Same(filter.Items.Last(), group);
            Assert.DoesNotContain(Fields(filter), item => item.Caption == nameof(Player.Errors));
            Assert.IsType<BoolLayoutItemValueViewModel>(Field(filter, "Active"));

            var login = (SimpleValueLayoutItemValueViewModel<object>)Field(filter, "Login");
            login.Value = "bob";
            Assert.True(filter.IsChanged);
            // Setting Login back to its loaded value clears IsChanged, so the state compares
            // values with the loaded ones rather than counting edits.
            login.Value = "ann";
            Assert.False(filter.IsChanged);
            login.Value = "bob";
            // Save writes the edited value into the Player and resets the change state to
            // unchanged.
            filter.Save();

            Assert.Equal("bob", player.Login);
            Assert.False(filter.IsChanged);
            // Five flags are expected for four actions after loading, so the leading false is
            // raised by LoadObject; the rest come from the first edit, the return to ann, the
            // second edit and the save.
            Assert.Equal(new[] { false, true, false, true, false }, changes);
            filter.Dispose();
        }

        [Fact]
        public void FilterReloadTakesOnlyObjectsOfTheSameType()
        {
            var filter = new FilterLayoutItemsViewModel(new LayoutItemValueViewModelFactory());
            filter.LoadObject(new ObjectLayoutEditorsModel(new Player(server) { Login = "ann" }));

            // Reload reads the values of another Player into the existing fields. An object of any
            // other type, here a string, is rejected with TorsatraException.
            filter.Reload(new Player(server) { Login = "cid" });
            Assert.Equal("cid", Field(filter, "Login").GetValue());
            Assert.Throws<TorsatraException>(() => filter.Reload("not a player"));
        }

        [Fact]
        public void LockingOneFilterFieldUpdatesTheOthers()
        {
            var filter = new FilterLayoutItemsViewModel(new LockFactory());
            var enabledStates = new List<bool>();
            filter.LockedStateItemsChanged += (sender, enabled) => enabledStates.Add(enabled);
            filter.LoadObject(new ObjectLayoutEditorsModel(new Player(server)));
            var fields = Fields(filter).Select(item => item.ValueViewModel).OfType<LockField>().ToList();
            Assert.Equal(2, fields.Count);

            fields[1].Locked = true;
            // Field 1 is locked first. Locking field 0 with enabled false is expected to unlock
            // field 1, and unlocking field 0 with enabled true locks field 1 again. The filter
            // passes each enabled flag on through LockedStateItemsChanged.
            fields[0].UserLocks(true, false);
            Assert.False(fields[1].Locked);

            fields[0].UserLocks(false, true);
            Assert.True(fields[1].Locked);
            Assert.Equal(new[] { false, true }, enabledStates);
        }

        [Fact]
        public void CardValueEditorsDropBlankPasswordsAndSecondsOfDurations()
        {
            var password = new PasswordLayoutItemValueViewModel();
            // A password made only of whitespace is stored as no password at all.
            password.SetValue("  ");
            Assert.Null(password.GetValue());

            var duration = new TimeSpanLayoutItemValueViewModel(new TimeSpanFormatProvider(false));
            var changes = new List<bool>();
            duration.ValueChanged += (sender, changed) => changes.Add(changed);
            // Seconds are dropped on the way in: 1 day 2:03:45 is stored as 1 day 2:03:00.
            duration.SetValue(new TimeSpan(1, 2, 3, 45));
            Assert.Equal(new TimeSpan(1, 2, 3, 0), duration.Value);

            // InitCommand creates TimeSpanViewModel for editing. SaveValueCommand with false
            // discards the edit, removes the editor and leaves Value as it was.
            duration.InitCommand.Execute(null);
            duration.TimeSpanViewModel.Hours = 25;
            duration.SaveValueCommand.Execute(false);
            Assert.Null(duration.TimeSpanViewModel);
            Assert.Equal(new TimeSpan(1, 2, 3, 0), duration.Value);

            duration.InitCommand.Execute(null);
            duration.TimeSpanViewModel.Hours = 25;
            // Saving with true applies 25 hours, which rolls over into one more day and 1 hour. 1
            // day 2:03 therefore becomes 2 days 1:03, and the minutes are kept.
            duration.SaveValueCommand.Execute(true);
            Assert.Equal(new TimeSpan(2, 1, 3, 0), duration.Value);
            Assert.Equal(new[] { false, true }, changes);
            // A TimeSpanFormatProvider built with false renders days as a number with d, followed
            // by hours and minutes with no seconds.
            Assert.Equal("2d 01:03", string.Format(duration.FormatProvider, "{0}", duration.Value));
        }

        [Fact]
        public void CardListSelectsFirstObjectAndReportsSelectionChanges()
        {
            var list = new PlayerList();
            var selections = new List<int>();
            list.AfterSelectedObject += (sender, e) => selections.Add(e.Objects.Count);
            var ann = new Player(server) { Login = "ann" };
            // AddData appends both rows and selects the first object, and raises
            // AfterSelectedObject with one object.
            list.AddData(new BLBase[] { ann, new Player(server) { Login = "bob" } });

            Assert.Equal(2, list.Items.Count);
            Assert.Same(ann, list.Object);
            Assert.True(list.IsFilled);
            // A row of any other business type makes AddData throw InvalidCastException.
            Assert.Throws<InvalidCastException>(() => list.AddData(new BLBase[] { new OtherRow() }));

            // Clear removes the rows and the selection and raises the event again with no objects,
            // which gives the recorded counts 1 and then 0.
            list.Clear();
            Assert.Null(list.Object);
            Assert.Equal(new[] { 1, 0 }, selections);
        }

        /// <summary>
        /// A business object that is not a Player, used only to trigger the type check in AddData.
        /// </summary>
        private class OtherRow : BLBase
        {
        }
    }
}
