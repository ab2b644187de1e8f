/*
 * Tests the linked-range editors, which keep a table of integer ranges contiguous. Three small
 * subclasses pick the bounded, open-ended and optional-minimum variants and supply the row type
 * through CreateItem. The tests drive the models only through their commands and compare a text
 * rendering of the rows.
 */
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinMax;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinOptional;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    /// <summary>
    /// Linked-range editors (threshold tables).
    /// </summary>
    public class LinkedRangesTests
    {
        private class Thresholds : MinMaxLinkedRangesViewModel<LinkedRangeItemViewModel>
        {
            /// <summary>
            /// The first test shows the bounds this sets: a single inserted range covers 1-100.
            /// </summary>
            public Thresholds() : base(1, 100, 0)
            {
            }

            protected override LinkedRangeItemViewModel CreateItem() => new LinkedRangeItemViewModel();
        }

        private class OpenThresholds : MinInfinityLinkedRangesViewModel<LinkedRangeItemViewModel>
        {
            /// <summary>
            /// A chain that starts at 0 and whose last range has no upper end.
            /// </summary>
            public OpenThresholds() : base(0, 0)
            {
            }

            protected override LinkedRangeItemViewModel CreateItem() => new LinkedRangeItemViewModel();
        }

        private class Places : MinOptionalLinkedRangesViewModel<LinkedRangeItemViewModel>
        {
            /// <summary>
            /// A chain starting at 1 whose stored ranges may have an open upper end.
            /// </summary>
            public Places() : base(1, 0)
            {
            }

            protected override LinkedRangeItemViewModel CreateItem() => new LinkedRangeItemViewModel();
        }

        /// <summary>
        /// Renders each row as From-To. A missing upper end prints nothing after the dash, as in
        /// 1-.
        /// </summary>
        private static string Text(LinkedRangesViewModel<LinkedRangeItemViewModel> model) =>
            string.Join(" ", model.Items.Select(item => item.Range.From + "-" + item.Range.To));

        [Fact]
        public void MinMaxChainSplitsEditsAndMergesWhileStayingContiguous()
        {
            var model = new Thresholds();
            // Inserting into an empty chain creates one range that spans the whole bounds, and
            // deleting it is not offered.
            model.InsertItemCommand.Execute(null);
            Assert.Equal("1-100", Text(model));
            Assert.False(model.DeleteSelectedItemsCommand.CanExecute(null));

            // Splitting the selected 1-100 gives 1-1 and 2-100, so the new first row is one value
            // wide.
            model.SplitSelectedRangeCommand.Execute(null);
            Assert.Equal("1-1 2-100", Text(model));

            var first = model.Items[0];
            first.Range = new LinkedRange(1, 40);
            // Widening the first row to 1-40 and then validating it moves the start of the next
            // row to 41, so the chain keeps no gaps and no overlaps.
            model.RangeItemValidatedCommand.Execute(first);
            Assert.Equal("1-40 41-100", Text(model));

            model.SelectItems(model.Items.ToList());
            // With two rows selected, splitting is disabled and merging joins them back into the
            // single range 1-100.
            Assert.False(model.SplitSelectedRangeCommand.CanExecute(null));
            model.MergeSelectedRangesCommand.Execute(null);
            Assert.Equal("1-100", Text(model));
        }

        [Fact]
        public void RangeOutsideBoundsOrOverlappingIsReportedOnTheRow()
        {
            var model = new Thresholds();
            model.InsertItemCommand.Execute(null);
            model.SplitSelectedRangeCommand.Execute(null);
            var second = model.Items[1];

            // 0 lies below the lower bound 1, and the row reports the general number-or-range
            // message for it.
            second.Range = new LinkedRange(0, 50);
            Assert.False(second.ValidateRange());
            Assert.Contains("The value must be a number or range of numbers ('1', '1 – 100').", second.GetRangeErrors().Single().Error);

            // A From value above To yields an ordering error that names the To value, 50.
            second.Range = new LinkedRange(60, 50);
            Assert.False(second.ValidateRange());
            Assert.StartsWith("FROM value must be less than or equal to 50", second.GetRangeErrors().Single().Error);

            second.Range = new LinkedRange(2, 100);
            Assert.True(second.ValidateRange());
            // A row that belongs to no chain accepts a negative start and an open end.
            Assert.True(new LinkedRangeItemViewModel { Range = new LinkedRange(-5, null) }.ValidateRange());
        }

        [Fact]
        public void CancelEditRestoresTheRangeFromBeforeEditing()
        {
            var item = new LinkedRangeItemViewModel { Range = new LinkedRange(1, 5) };
            item.BeginEdit();
            item.Range = new LinkedRange(1, 9);
            // BeginEdit is called a second time after an edit, yet CancelEdit still restores 1-5,
            // so the repeat call does not replace the range saved first.
            item.BeginEdit();
            item.CancelEdit();
            Assert.Equal(new LinkedRange(1, 5), item.Range);
        }

        [Fact]
        public void MinInfinityLastRangeStaysOpen()
        {
            var model = new OpenThresholds();
            model.InsertItemCommand.Execute(null);
            model.InsertItemCommand.Execute(null);
            // Two inserts give 0-0 and an open 1-. Validating the open last row keeps it open, and
            // the row passes validation.
            model.RangeItemValidatedCommand.Execute(model.Items[1]);

            Assert.Equal("0-0 1-", Text(model));
            Assert.True(model.Items[1].ValidateRange());
        }

        [Fact]
        public void InsertAfterAStoredOpenRangeClosesItAndStartsAfterIt()
        {
            var model = new Places();
            // A stored row 1-null is closed to 1-1 when a row is inserted after it, and the new
            // row starts at 2.
            model.AddItems(new[] { new LinkedRangeItemViewModel { Range = new LinkedRange(1, null) } });
            model.InsertItemCommand.Execute(null);

            Assert.Equal("1-1 2-2", Text(model));
        }
    }
}
