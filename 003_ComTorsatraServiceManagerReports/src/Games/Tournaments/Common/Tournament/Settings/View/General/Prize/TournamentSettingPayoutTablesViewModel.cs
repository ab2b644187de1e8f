/*
 * Configures the payout-table picker on a tournament's general settings page. On load it passes
 * the bean's payout structure types to the base class and picks which kind of payout table can be
 * created, based on the bean's satellite flag and tourney type. It also listens on the messenger
 * for the time-limited and multi-entry options. The multi-entry flag it keeps narrows which
 * structure types pass validation of SelectedItem.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using ServerConstants = Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.TimeLimited;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Prize
{
    internal class TournamentSettingPayoutTablesViewModel : PayoutTablesViewModel
    {
        /// <summary>
        /// Holds the last state sent in a MultiEntryCheckedMessage; only ValidateProperty reads it.
        /// </summary>
        private bool multiEntryOptionChecked;

        public TournamentSettingPayoutTablesViewModel(IMessenger messenger, PokerPayoutTableNavigationService pokerPayoutTableNavigationService) : base(messenger, pokerPayoutTableNavigationService)
        {
            messenger.Register<TimeLimitedOptionCheckedMessage>(this, OnTimeLimitedOptionChecked);
            messenger.Register<MultiEntryCheckedMessage>(this, OnMultiEntryOptionChecked);
        }

        private void OnTimeLimitedOptionChecked(TimeLimitedOptionCheckedMessage message)
        {
            SetTimeLimited(message.OptionChecked);
        }

        private void OnMultiEntryOptionChecked(MultiEntryCheckedMessage message)
        {
            multiEntryOptionChecked = message.OptionChecked;
            // Re-runs validation of the selected table so its error follows the new flag without
            // the user choosing the table again.
            ValidateSelectedItem();
        }

        public void Load(TournamentSettingsBean bean)
        {
            SetPayoutStructureTypes(bean.PayoutStructureTypesDictionary);

            // Order matters: a satellite that is not Live wins over Windfall, while a Live
            // satellite falls through to the Windfall check and then to CashByPlace.
            if (bean.IsSatellite && bean.TourneyType != ServerConstants.TourneyTypes.Live)
            {
                SetCreatablePayoutTableType(CreatablePayoutTableType.Satellite);
            }
            else if (bean.TourneyType == ServerConstants.TourneyTypes.Windfall)
            {
                SetCreatablePayoutTableType(CreatablePayoutTableType.Windfall);
            }
            else
            {
                SetCreatablePayoutTableType(CreatablePayoutTableType.CashByPlace);
            }

            IsReadOnly = bean.IsGeneralSettingsReadOnly;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(SelectedItem))
            {
                if (SelectedItem == null)
                {
                    yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY);
                }
                else
                {
                    var type = SelectedItem.StructureType;

                    // With multi-entry on, only the Manual and CashProportionalToChips structure
                    // types are accepted and any other type yields this error; with multi-entry
                    // off, any non-null selection passes.
                    if (multiEntryOptionChecked && type != PayoutStructureType.Manual && type != PayoutStructureType.CashProportionalToChips)
                    {
                        yield return new ValidationError("Inappropriate type of payout table. \"Cash by place\" or"
                            + "\"Cash proportional to chips\" must be used.");
                    }
                }
            }
        }
    }
}
