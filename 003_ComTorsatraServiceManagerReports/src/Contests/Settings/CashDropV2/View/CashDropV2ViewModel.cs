/*
 * Edits the cash drop V2 parameters and keeps one prize editor per kind, jackpot and prize pool;
 * SelectedPrizeType picks the one shown and saved. Init, SetDefault and SetReadOnly pass on to
 * both editors. SetParameters fills the fields and the matching editor from a stored setting, and
 * Save builds new parameters from the fields and the selected editor's prize. Init has to run
 * before Save, since the rake amount is saved in the default wallet Init records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.View
{
    /// <summary>
    /// The parameters of a cash drop V2 contest: how many drops, the conditions on the players'
    /// hands, and the prize, a jackpot or a prize pool, each flat or differing by table stakes.
    /// A changed number of drops of an edited setting is reported by IsPrizeDropNumberChanged.
    /// </summary>
    internal class CashDropV2ViewModel : ContestParametersViewModel, IGamesFilterViewModelContainer, IPlayersFilterViewModelContainer
    {
        /// <summary>
        /// Keyed only by Jackpot and PrizePool. PrizeViewModel looks up the selected key, so
        /// SelectedPrizeType must stay one of the two.
        /// </summary>
        private readonly IReadOnlyDictionary<CashDropPrizeType, CashDropPrizeViewModel> prizeViewModels;
        private BLBaseGUID defaultWalletId;
        /// <summary>
        /// Null until SetParameters loads a stored setting, so a new setting never reports a
        /// changed number of drops.
        /// </summary>
        private int? loadedPrizeDropsNumber;
        private int prizeDropsNumber;
        private bool filterByGeneratedRake;
        private decimal generatedRake;
        private bool filterByRakedHands;
        private int rakedHands;
        private bool closeAfterLastDrop;
        private CashDropPrizeType selectedPrizeType;

        public CashDropV2ViewModel(
            CashDropJackpotViewModel jackpotViewModel,
            CashDropPrizePoolViewModel prizePoolViewModel,
            GamesFilterViewModel gamesFilterViewModel,
            AccessRuleSingleSelectionViewModel accessRulesViewModel)
        {
            prizeViewModels = new Dictionary<CashDropPrizeType, CashDropPrizeViewModel>
            {
                { CashDropPrizeType.Jackpot, jackpotViewModel },
                { CashDropPrizeType.PrizePool, prizePoolViewModel }
            };
            GamesFilterViewModel = gamesFilterViewModel;
            AccessRulesViewModel = accessRulesViewModel;
            // The combo lists the same two kinds as the editor dictionary, each with its display
            // name.
            PrizeTypes = ComboUtils.GetItemViewModels(new Dictionary<CashDropPrizeType, string>
            {
                { CashDropPrizeType.Jackpot, "Jackpot" },
                { CashDropPrizeType.PrizePool, "Prize pool" }
            });
        }

        public GamesFilterViewModel GamesFilterViewModel { get; }

        public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }

        public ObservableCollection<ItemViewModel<CashDropPrizeType>> PrizeTypes { get; }

        /// <summary>
        /// The kind of prize: Jackpot or PrizePool; whether it differs by stakes is the prize's own choice.
        /// </summary>
        public CashDropPrizeType SelectedPrizeType
        {
            get => selectedPrizeType;
            set
            {
                if (SetPropertyValue(ref selectedPrizeType, value))
                {
                    // The view also has to hear that PrizeViewModel changed, as it is computed
                    // from the selected kind.
                    OnPropertyChanged(nameof(PrizeViewModel));
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if SelectedPrizeType holds a kind outside the dictionary,
        /// such as a by-stakes or bonus type.
        /// </summary>
        public CashDropPrizeViewModel PrizeViewModel => prizeViewModels[SelectedPrizeType];

        public int PrizeDropsNumber
        {
            get => prizeDropsNumber;
            set => SetPropertyValue(ref prizeDropsNumber, value);
        }

        public bool FilterByGeneratedRake
        {
            get => filterByGeneratedRake;
            set => SetPropertyValue(ref filterByGeneratedRake, value);
        }

        public decimal GeneratedRake
        {
            get => generatedRake;
            set => SetPropertyValue(ref generatedRake, value);
        }

        public bool FilterByRakedHands
        {
            get => filterByRakedHands;
            set => SetPropertyValue(ref filterByRakedHands, value);
        }

        public int RakedHands
        {
            get => rakedHands;
            set => SetPropertyValue(ref rakedHands, value);
        }

        public bool CloseAfterLastDrop
        {
            get => closeAfterLastDrop;
            set => SetPropertyValue(ref closeAfterLastDrop, value);
        }

        /// <summary>
        /// True when an edited setting's number of drops differs from the loaded one.
        /// </summary>
        public bool IsPrizeDropNumberChanged => IsEditMode && loadedPrizeDropsNumber.HasValue && loadedPrizeDropsNumber.Value != PrizeDropsNumber;

        /// <summary>
        /// Always false for this contest type.
        /// </summary>
        public override bool RegistrationRequiredEnabled => false;

        public override WebDocPage DocLink => WebDocPages.DOCS_URL_CONTESTS_CASHDROP_START;

        public override void Init(ContestSettingBean bean)
        {
            base.Init(bean);
            defaultWalletId = bean.DefaultWalletId;
            // Both editors are prepared, not only the selected one, so switching kinds later finds
            // an initialized editor.
            foreach (CashDropPrizeViewModel viewModel in prizeViewModels.Values)
            {
                viewModel.Init(bean);
            }
        }

        public override void SetDefault(ContestSettingBean bean)
        {
            // Only the drops count, the closing flag and the kind are reset; the rake and hands
            // filters keep their current values.
            PrizeDropsNumber = 1;
            CloseAfterLastDrop = false;
            SelectedPrizeType = CashDropPrizeType.Jackpot;
            foreach (CashDropPrizeViewModel viewModel in prizeViewModels.Values)
            {
                viewModel.SetDefault(bean);
            }
        }

        public override void SetParameters(ContestSettingParameters contestSettingParameters)
        {
            // The cast assumes cash drop V2 parameters; any other parameters throw
            // InvalidCastException.
            var parameters = (CashDropV2ContestSettingParameters)contestSettingParameters;
            PrizeDropsNumber = parameters.PrizeDropsNumber;
            loadedPrizeDropsNumber = parameters.PrizeDropsNumber;
            // A missing rake or hands count means that filter is off; its field then falls to 0.
            FilterByGeneratedRake = parameters.GeneratedRake.HasValue;
            GeneratedRake = parameters.GeneratedRake?.Value ?? 0m;
            FilterByRakedHands = parameters.RakedHands.HasValue;
            RakedHands = parameters.RakedHands ?? 0;
            CloseAfterLastDrop = parameters.CloseAfterLastDrop;

            CashDropPrize prize = parameters.PrizeSettings;
            // The kind has to be set first, because PrizeViewModel reads it to pick the editor
            // that the next two lines fill.
            SelectedPrizeType = GetKind(prize.PrizeType);
            // The stakes flag is derived from the type. JackpotDifferByStakes maps to Jackpot,
            // which differs, so the flag turns on; a plain Jackpot leaves it off.
            PrizeViewModel.IsDifferByStakes = prize.PrizeType != SelectedPrizeType;
            PrizeViewModel.SetPrize(prize);
        }

        public override void SetReadOnly()
        {
            base.SetReadOnly();
            // Read-only mode reaches both editors, so switching kinds still shows a locked editor.
            foreach (CashDropPrizeViewModel viewModel in prizeViewModels.Values)
            {
                viewModel.SetReadOnly();
            }
        }

        public override ContestSettingParameters Save()
        {
            return new CashDropV2ContestSettingParameters
            {
                PrizeDropsNumber = PrizeDropsNumber,
                GeneratedRake = FilterByGeneratedRake ? new Money(GeneratedRake, defaultWalletId) : (Money?)null,
                RakedHands = FilterByRakedHands ? RakedHands : (int?)null,
                CloseAfterLastDrop = CloseAfterLastDrop,
                PrizeSettings = PrizeViewModel.Save()
            };
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only zero is reported here, and only when PrizeDropsNumber is the property checked.
            if (propertyName == nameof(PrizeDropsNumber) && PrizeDropsNumber == 0)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE, false);
            }
        }

        /// <summary>
        /// The kind of a prize type: Jackpot or PrizePool; the bonus kinds have no editor here.
        /// </summary>
        private static CashDropPrizeType GetKind(CashDropPrizeType prizeType)
        {
            switch (prizeType)
            {
                case CashDropPrizeType.Jackpot:
                case CashDropPrizeType.JackpotDifferByStakes:
                    return CashDropPrizeType.Jackpot;
                case CashDropPrizeType.PrizePool:
                case CashDropPrizeType.PrizePoolDifferByStakes:
                    return CashDropPrizeType.PrizePool;
                default:
                    // Throws ArgumentOutOfRangeException, which propagates out of SetParameters.
                    throw new ArgumentOutOfRangeException(nameof(prizeType), $"No editor for cash drop prizes of type {prizeType}");
            }
        }
    }
}
