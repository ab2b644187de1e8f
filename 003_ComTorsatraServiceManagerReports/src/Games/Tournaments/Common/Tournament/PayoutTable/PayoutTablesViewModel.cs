/*
 * Holds the payout tables a tournament can choose from and the one that is selected. SetData
 * builds the list from business items, using the type-name dictionary that SetPayoutStructureTypes
 * must supply first. SetTimeLimited and SetFixedEnabled change which structure types are allowed
 * and move the selection when the current one is no longer allowed. When the selection changes,
 * PayoutTableChangedCommand sends the new type through the messenger and sets the three Is* flags.
 * Add, edit and view go through the navigation service, and its created and edited events feed the
 * results back into the list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
	using Tournaments.Common.PayoutTable;
	internal class PayoutTablesViewModel : GuidSingleSelectionViewModel<PayoutTableItemViewModel>
	{
		private readonly IMessenger messenger;
		private bool timeLimitedEnabled, isCashByPlace, isTicketByPrizePool, isTicketForSurviving, fixedDisabled;
		private readonly PokerPayoutTableNavigationService pokerPayoutTableNavigationService;
		private IReadOnlyDictionary<PayoutStructureType, string> payoutTableTypesDictionary;
		private CreatablePayoutTableType creatablePayoutTableType;

		public PayoutTablesViewModel(IMessenger messenger, PokerPayoutTableNavigationService pokerPayoutTableNavigationService)
		{
			this.messenger = messenger;
			this.pokerPayoutTableNavigationService = pokerPayoutTableNavigationService;

			pokerPayoutTableNavigationService.PayoutTableCreated += OnPayoutTableCreated;
			pokerPayoutTableNavigationService.PayoutTableEdited += OnPayoutTableEdited;

			PayoutTableChangedCommand = new DelegateCommand(OnPayoutTableChanged);

			CreateEnabled = pokerPayoutTableNavigationService.CreateEnabled;
			EditEnabled = pokerPayoutTableNavigationService.EditEnabled;
			ViewEnabled = pokerPayoutTableNavigationService.ViewEnabled;
		}

		public System.Windows.Input.ICommand PayoutTableChangedCommand { get; }
		public bool TimeLimitedEnabled
		{
			get => timeLimitedEnabled;
			private set => SetPropertyValue(ref timeLimitedEnabled, value);
		}

		public bool FixedDisabled
		{
			get => fixedDisabled;
			private set => SetPropertyValue(ref fixedDisabled, value);
		}

		public bool IsCashByPlace
		{
			get => isCashByPlace;
			set => SetPropertyValue(ref isCashByPlace, value);
		}

		public bool IsTicketByPrizePool
		{
			get => isTicketByPrizePool;
			set => SetPropertyValue(ref isTicketByPrizePool, value);
		}

		public bool IsTicketForSurviving
		{
			get => isTicketForSurviving;
			set => SetPropertyValue(ref isTicketForSurviving, value);
		}

		public void SetPayoutStructureTypes(IReadOnlyDictionary<PayoutStructureType, string> payoutTableTypesDictionary)
		{
			this.payoutTableTypesDictionary = payoutTableTypesDictionary;
		}

		public void SetCreatablePayoutTableType(CreatablePayoutTableType type)
		{
			creatablePayoutTableType = type;
		}

		public void SetTimeLimited(bool timeLimitedEnabled)
		{
			TimeLimitedEnabled = timeLimitedEnabled;
			// A null selection, or a time-limited one once time-limited tables are turned off, is
			// replaced by the first table that passes SelectFirstAvailablePayoutTable's filter, or
			// by null if none passes.
			if (SelectedItem == null || (!timeLimitedEnabled && IsTimeLimitedPayoutTable(SelectedItem)))
			{
				SelectFirstAvailablePayoutTable();
			}
		}

		public void SetFixedEnabled(bool enabled)
		{
			FixedDisabled = !enabled;
			// Here the fallback is the first CashByPlace table instead. For example, disabling
			// fixed tables while TicketsByPrizePool is selected moves the selection to
			// CashByPlace, or to null if the list has none.
			if (SelectedItem == null || (FixedDisabled && IsFixedPayoutTable(SelectedItem)))
			{
				SelectFirstAvailableCashByPlacePayoutTable();
			}
		}

		public void SelectFirstAvailableCashByPlacePayoutTable()
		{
			if (Items != null)
			{
				SelectedItem = Items.FirstOrDefault(payoutTable => payoutTable.StructureType == PayoutStructureType.CashByPlace);
			}
		}

		private void SelectFirstAvailablePayoutTable()
		{
			if (Items != null)
			{
				foreach (var payoutTable in Items)
				{
					// Skips time-limited types unless they are enabled, and skips
					// TicketsByPrizePool and TicketsForSurviving whatever FixedDisabled holds.
					if ((TimeLimitedEnabled || !IsTimeLimitedPayoutTable(payoutTable)) && !IsFixedPayoutTable(payoutTable))
					{
						SelectedItem = payoutTable;
						return;
					}
				}

				// Reached only when no item passed the filter; when Items is null the selection is
				// left as it was.
				SelectedItem = null;
			}
		}

		public static bool IsTimeLimitedPayoutTable(PayoutTableItemViewModel payoutTable)
		{
			// Null gives false. TicketsForSurviving counts as time-limited here and as fixed in
			// IsFixedPayoutTable.
			return payoutTable != null &&
			       (payoutTable.StructureType == PayoutStructureType.CashProportionalToChips ||
			        payoutTable.StructureType == PayoutStructureType.TicketsForSurviving);
		}

		private static bool IsFixedPayoutTable(PayoutTableItemViewModel payoutTable)
		{
			// Unlike IsTimeLimitedPayoutTable this has no null check, so callers must pass a
			// non-null item.
			PayoutStructureType payoutTableStructureType = payoutTable.StructureType;
			return payoutTableStructureType == PayoutStructureType.TicketsByPrizePool ||
			       payoutTableStructureType == PayoutStructureType.TicketsForSurviving;
		}

		public void SetData(IReadOnlyList<BLPayoutStructureItem> payoutTables)
		{
			// The indexer throws KeyNotFoundException for a structure type missing from the
			// dictionary, and NullReferenceException if SetPayoutStructureTypes was never called.
			// The whole collection is replaced, not merged.
			Items = new ObservableCollection<PayoutTableItemViewModel>(payoutTables.Select(payoutStructure =>
				new PayoutTableItemViewModel(payoutStructure.Name, payoutStructure.Guid, payoutTableTypesDictionary[payoutStructure.StructureType], payoutStructure.StructureType,
					payoutStructure.Editable)));
		}

		protected void ValidateSelectedItem()
		{
			Validate(nameof(SelectedItem));
		}

		private void OnPayoutTableChanged()
		{
			// Assumes a selection exists. The message goes out before the flags change, so
			// receivers run while the Is* flags still hold the previous values.
			var structureType = SelectedItem.StructureType;
			messenger.Send(new PayoutTableChangedMessage(structureType));
			IsCashByPlace = structureType == PayoutStructureType.CashByPlace;
			IsTicketByPrizePool = structureType == PayoutStructureType.TicketsByPrizePool;
			IsTicketForSurviving = structureType == PayoutStructureType.TicketsForSurviving;

			ValidateSelectedItem();
		}

		protected override void OnAdd()
		{
			pokerPayoutTableNavigationService.Add(this, creatablePayoutTableType);
		}

		protected override void OnEdit(PayoutTableItemViewModel item)
		{
            pokerPayoutTableNavigationService.Edit(item.StructureType, item.Key);
		}

		protected override void OnView(PayoutTableItemViewModel item)
		{
			pokerPayoutTableNavigationService.View(item.StructureType, item.Key);
		}

		private void OnPayoutTableCreated(object sender, bool isLoaded, BLPayoutTablesListItem payoutTable)
		{
			if (isLoaded)
			{
				// The second argument is true only when the event's sender is this instance, which
				// OnAdd passes to the service.
				AddNewItem(new PayoutTableItemViewModel(payoutTable.Name, payoutTable.Guid.GetBase(), payoutTable.StructureType.GetCurrentItemText, payoutTable.StructureTypeId,
					payoutTable.Editable), ReferenceEquals(this, sender));
			}
		}

		private void OnPayoutTableEdited(bool isLoaded, BLPayoutTablesListItem payoutStructureItem)
		{
			if (isLoaded)
			{
				// After the matching item is updated, the message carries the current selection's
				// type and key, which need not be the table just edited.
				UpdateItem(payoutStructureItem.Guid, payoutStructureItem.Name, payoutStructureItem.Editable);
				if (SelectedItem != null)
				{
					messenger?.Send(new PayoutTableEditedMessage(SelectedItem.StructureType, SelectedItem.Key));
				}
			}
		}

		public void SelectFirstAvailableWindfallPayoutTable()
		{
			if (Items != null)
			{
				SelectedItem = Items.FirstOrDefault(payoutTable => payoutTable.StructureType == PayoutStructureType.Windfall);
			}
		}
	}
}
