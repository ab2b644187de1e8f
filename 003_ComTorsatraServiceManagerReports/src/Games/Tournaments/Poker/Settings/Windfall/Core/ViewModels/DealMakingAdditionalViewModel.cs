/*
 * Edits the deal-making option of a windfall poker tournament setting: a deal type chosen from
 * ICM, equal or by places, two timeouts, and an optional minimum ratio of prize pool to buy-in.
 * InitCheckedOption copies values in from the setting's DealMakingSettings. SaveInternal writes
 * them back and marks the option enabled. Reset clears every field to false or zero, and
 * SetDefault supplies starting values. A stored ratio of 0 means the ratio checkbox is off, and
 * the three click commands keep at least one deal type selected.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using System.Collections.Generic;
using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    internal class DealMakingAdditionalViewModel : WindfallOptionViewModel
    {
        private bool dealTypeByPlaces;
        private bool dealTypeEqual;
        private bool dealTypeICM;
        private bool forPrizePoolChecked;
        private int makeDealTimeoutMinutes;
        private decimal minPrizePoolBuyInRatio;
        private int proposedDealTimeoutSeconds;

        public DealMakingAdditionalViewModel() : base(WindfallOptionType.Dealmaking)
        {
            // Each radio-button command runs after the click has toggled its flag, so the handler
            // only has to repair the case where nothing is left checked.
            ClickDealTypeIcmCommand = new DelegateCommand(OnClickDealTypeIcm);
            ClickDealTypeEqualCommand = new DelegateCommand(OnClickDealTypeEqual);
            ClickDealTypeByPlacesCommand = new DelegateCommand(OnClickDealTypeByPlaces);
        }

        public ICommand ClickDealTypeIcmCommand { get; }
        public ICommand ClickDealTypeEqualCommand { get; }
        public ICommand ClickDealTypeByPlacesCommand { get; }

        public bool DealTypeIcm
        {
            get => dealTypeICM;
            set => SetPropertyValue(ref dealTypeICM, value);
        }

        public bool DealTypeEqual
        {
            get => dealTypeEqual;
            set => SetPropertyValue(ref dealTypeEqual, value);
        }

        public bool DealTypeByPlaces
        {
            get => dealTypeByPlaces;
            set => SetPropertyValue(ref dealTypeByPlaces, value);
        }

        public int MakeDealTimeoutMinutes
        {
            get => makeDealTimeoutMinutes;
            set => SetPropertyValue(ref makeDealTimeoutMinutes, value);
        }

        public int ProposedDealTimeoutSeconds
        {
            get => proposedDealTimeoutSeconds;
            set => SetPropertyValue(ref proposedDealTimeoutSeconds, value);
        }

        public bool ForPrizePoolChecked
        {
            get => forPrizePoolChecked;
            set => SetPropertyValue(ref forPrizePoolChecked, value);
        }

        public decimal MinPrizePoolBuyInRatio
        {
            get => minPrizePoolBuyInRatio;
            set => SetPropertyValue(ref minPrizePoolBuyInRatio, value);
        }

        private BLDealMakingSettings DealMakingSettings => windfallSetting.DealMakingSettings;

        /// <summary>
        /// True only when all three deal-type flags are false, for example right after the user
        /// clicks the already-selected radio button and clears it.
        /// </summary>
        private bool NoOneDealTypeChecked => !DealTypeIcm && !DealTypeEqual && !DealTypeByPlaces;

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_CREATE_WINDFALL_ADDITIONAL_OPTIONS;

        /// <summary>
        /// Ensure that at least one given radiobutton is checked
        /// </summary>
        private void OnClickDealTypeEqual()
        {
            // Example: ICM is selected and the user clicks ICM again, so all three flags are
            // false; this handler then sets Equal, and the matching handlers below restore ICM or
            // ByPlaces in the same way. A click that selects another type leaves the flags alone.
            if (NoOneDealTypeChecked)
            {
                DealTypeEqual = true;
            }
        }

        /// <summary>
        /// Ensure that at least one given radiobutton is checked
        /// </summary>
        private void OnClickDealTypeIcm()
        {
            if (NoOneDealTypeChecked)
            {
                DealTypeIcm = true;
            }
        }

        /// <summary>
        /// Ensure that at least one given radiobutton is checked
        /// </summary>
        private void OnClickDealTypeByPlaces()
        {
            if (NoOneDealTypeChecked)
            {
                DealTypeByPlaces = true;
            }
        }

        public void Load()
        {
            // Visibility follows the bean's DealMakingFeatureEnabled flag; bean is a base-class
            // field, so the base must have been given a bean before Load is called.
            Show(bean.DealMakingFeatureEnabled);
        }

        /// <summary>
        /// Defaults are an unchecked option with ICM selected, a ratio of 1 with its checkbox off,
        /// a 30-minute make-deal timeout and a 30-second proposed-deal timeout; both timeouts pass
        /// the 10-or-more validation.
        /// </summary>
        public void SetDefault()
        {
            OptionChecked = false;
            DealTypeIcm = true;
            DealTypeEqual = false;
            DealTypeByPlaces = false;
            MinPrizePoolBuyInRatio = 1;
            ForPrizePoolChecked = false;
            MakeDealTimeoutMinutes = 30;
            ProposedDealTimeoutSeconds = 30;
        }

        protected override void InitCheckedOption(PokerWindfallSetting windfallSetting)
        {
            // These reads go through DealMakingSettings, which uses the base-class windfallSetting
            // field rather than this method's parameter.
            DealTypeIcm = DealMakingSettings.Icm;
            DealTypeEqual = DealMakingSettings.Equal;
            DealTypeByPlaces = DealMakingSettings.ByPlaces;

            MakeDealTimeoutMinutes = DealMakingSettings.MakeDealTimeoutMinutes;
            ProposedDealTimeoutSeconds = DealMakingSettings.ProposedDealTimeoutSeconds;

            // A stored ratio of 0 means the ratio check was off when saved. In that case the ratio
            // and ForPrizePoolChecked keep their current values, such as those from SetDefault.
            if (DealMakingSettings.MinPrizePoolBuyInRatio != 0)
            {
                MinPrizePoolBuyInRatio = DealMakingSettings.MinPrizePoolBuyInRatio;
                ForPrizePoolChecked = true;
            }
        }

        protected override bool CalcCheckOption(PokerWindfallSetting windfallSetting) => DealMakingSettings.Enabled;

        protected override void SaveInternal(PokerWindfallSetting windfallSetting)
        {
            // Saving always marks deal making as enabled; Reset is the only path here that sets
            // Enabled to false.
            windfallSetting.DealMakingSettings.Enabled = true;
            windfallSetting.DealMakingSettings.Icm = DealTypeIcm;
            windfallSetting.DealMakingSettings.Equal = DealTypeEqual;
            windfallSetting.DealMakingSettings.ByPlaces = DealTypeByPlaces;

            windfallSetting.DealMakingSettings.MakeDealTimeoutMinutes = MakeDealTimeoutMinutes;
            windfallSetting.DealMakingSettings.ProposedDealTimeoutSeconds = ProposedDealTimeoutSeconds;
            // With the checkbox off, 0 is stored whatever ratio is typed, which InitCheckedOption
            // later reads back as unchecked.
            windfallSetting.DealMakingSettings.MinPrizePoolBuyInRatio = ForPrizePoolChecked ? MinPrizePoolBuyInRatio : 0;
        }

        protected override void Reset(PokerWindfallSetting windfallSetting)
        {
            // Clears every deal-making field, so a later InitCheckedOption sees no deal type, zero
            // timeouts and a ratio of 0.
            windfallSetting.DealMakingSettings.Enabled = false;
            windfallSetting.DealMakingSettings.Icm = false;
            windfallSetting.DealMakingSettings.Equal = false;
            windfallSetting.DealMakingSettings.ByPlaces = false;

            windfallSetting.DealMakingSettings.MakeDealTimeoutMinutes = 0;
            windfallSetting.DealMakingSettings.ProposedDealTimeoutSeconds = 0;
            windfallSetting.DealMakingSettings.MinPrizePoolBuyInRatio = 0;
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(MakeDealTimeoutMinutes):
                    // Both timeouts have a floor of 10 in their own units: 9 minutes here fails,
                    // and 10 passes.
                    if (MakeDealTimeoutMinutes < 10)
                        yield return new ValidationError(Resources.MAKE_DEAL_TIMEOUT_CANT_BE_LESS_THAN);
                    break;

                case nameof(ProposedDealTimeoutSeconds):
                    if (ProposedDealTimeoutSeconds < 10)
                        yield return new ValidationError(Resources.PROPOSED_DEAL_TIMEOUT_CANT_BE_LESS_THAN);
                    break;

                case nameof(MinPrizePoolBuyInRatio):
                    // The ratio is checked only while its checkbox is on; for example 0.5 with the
                    // box unchecked gives no error, because SaveInternal then stores 0 anyway.
                    if (MinPrizePoolBuyInRatio < 1 && ForPrizePoolChecked)
                        yield return new ValidationError("Value must be greater or equal 1");
                    break;
            }
        }
    }
}
