/*
 * One wallet tab that edits that wallet's linked ranges, with a minimum of 0.01 and two decimal
 * places. It owns a private messenger that all its rows send value changes to. It recomputes
 * IsFilled whenever rows are added or removed, a range changes or a value changes. IsFilled is
 * true when the current rows, rebuilt into RangedValues, differ from the default range;
 * GetRangedValues performs that rebuild and is also how the edited data is read back.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity;
using Com.Torsatra.ServiceManager.Reports.Common;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs.View
{
    public class RangedValuesViewModel : MinInfinityLinkedRangesViewModel<RangedValueViewModel>, IWalletTab
    {
        /// <summary>
        /// Matches RangedValues.RangeMinValue of 0.01.
        /// </summary>
        public static int RangePrecision => 2;

        private readonly RangedValues range;
        private readonly RangedValues defaultRange;
        private readonly Messenger messenger;
        private bool isFilled;

        public RangedValuesViewModel(RangedValues range, RangedValues defaultRange, SessionContext context)
        : base(RangedValues.RangeMinValue, RangePrecision)
        {
            this.range = range;
            this.defaultRange = defaultRange;
            messenger = new Messenger();
            // Registered before any rows are created, because each row sends a message as soon as
            // its constructor sets Value.
            messenger.Register<RangedValueViewModel>(this, OnValueChanged);

            WalletId = range.WalletId;
            // The tab title is the wallet's currency code, taken from session data.
            WalletName = context.SessionData.GetWalletCurrencyCode(WalletId);
            List<RangedValueViewModel> items = range.Values.Select(rangedValue => new RangedValueViewModel(rangedValue, messenger)).ToList();
            AddItems(items);
        }

        public BLBaseGUID WalletId { get; }
        public string WalletName { get; }

        public bool IsFilled
        {
            get => isFilled;
            private set => SetPropertyValue(ref isFilled, value);
        }

        public RangedValues GetRangedValues()
        {
            IEnumerable<RangedValue> values = Items.Select(item => item.GetRangedValue());
            // The RangedValues constructor re-sorts and re-links the rows, keeping this wallet's
            // id and specification.
            return range.WithValues(values);
        }

        protected override RangedValueViewModel CreateItem()
        {
            // New rows start from the first default entry, the one with the lowest threshold;
            // First throws if the default set is empty.
            return new RangedValueViewModel(defaultRange.Values.First(), messenger);
        }

        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
            UpdateIsFilled();
        }

        protected override void OnRangeChanged(RangedValueViewModel viewModel)
        {
            base.OnRangeChanged(viewModel);
            UpdateIsFilled();
        }

        private void OnValueChanged(RangedValueViewModel _)
        {
            UpdateIsFilled();
        }

        private void UpdateIsFilled()
        {
            try
            {
                // Rebuilding throws while an edit is invalid, for example when a value fails its
                // specification. The exception is swallowed, so IsFilled keeps its previous state
                // until the rows are valid again.
                IsFilled = !GetRangedValues().Equals(defaultRange);
            }
            catch (Exception)
            {
            }
        }
    }
}
