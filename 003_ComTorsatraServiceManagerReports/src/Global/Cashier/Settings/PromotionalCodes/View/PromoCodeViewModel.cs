/*
 * Backs the window that creates, views, edits, clones or compares a promotional code, using the
 * bean passed to the constructor as both source and target. The constructor picks a mode from the
 * bean's operation type, builds the child limit, bonus, description and filter view models, and
 * pushes read-only state into them. Load builds the usage-type list and visibility flags and sets
 * IsLoading, then OnLoad copies the promo code into the properties and clears it. SetOldValues can
 * then mark each differing field against an older copy, and Save writes the properties back into
 * the same promo code before sending it to the service. Messenger messages from the referrer
 * search and the alias dialogs update referrer, campaign and alias counters while the window is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CSharpFunctionalExtensions;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Single;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View
{
    internal partial class PromoCodeViewModel : AsyncValidateSaveViewModel, ILoadViewModel
    {
        /// <summary>
        /// OnLoad shows a total alias count in NumberOfAliases only when it is below this; for
        /// example 150 shows as 150 and 12000 shows as 0.
        /// </summary>
        private const int maxNumberOfAliases = 10000;

        /// <summary>
        /// Length of a generated promo code name, and also the minimum total length of the alias
        /// example built by GenerateAliasExample.
        /// </summary>
        private const int RANDOM_PROMO_CODE_NAME_LENGTH = 6;

        /// <summary>
        /// Source of the promo code, lookup tables and feature flags; Save writes into its
        /// PromoCode in place rather than into a copy.
        /// </summary>
        private readonly PromotionalCodeBean bean;

        private readonly PromoCodeService service;

        private readonly IMessenger messenger;

        /// <summary>
        /// One instance shared by every random string this view model generates; the constructor
        /// creates it before the mode switch because setting NumberOfAliases in Create mode already
        /// builds an alias example.
        /// </summary>
        private readonly Random random;

        public BonusSettingsListViewModel BonusSettingsListViewModel { get; }

        /// <summary>
        /// Raised after every save attempt with the service's loaded flag and the first changed
        /// list item, which may be null.
        /// </summary>
        public event Action<bool, BLPromoCodeListItem> PromoCodeSaved;

        /// <summary>
        /// Set in both Create and Clone mode, so Save writes alias settings for a cloned code too.
        /// </summary>
        public bool IsCreateMode { get; }

        public bool IsEditMode { get; }

        public bool IsViewMode { get; }

        private string title;

        public string Title
        {
            get => title;
            private set => SetPropertyValue(ref title, value);
        }

        private string name;

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Promo code can't be empty")]
        public string Name
        {
            get => name;
            set => SetPropertyValue(ref name, value);
        }

        public string PromoCodeMask { get; }

        public ICommand GeneratePromoCodeCommand { get; }

        public MultiLanguageHtmlTextViewModel DescriptionViewModel { get; }

        private Color tileColor;
        public Color TileColor
        {
            get => tileColor;
            set => SetPropertyValue(ref tileColor, value);
        }

        private bool useViaAlias;
        public bool UseViaAlias
        {
            get => useViaAlias;
            set
            {
                if (SetPropertyValue(ref useViaAlias, value))
                {
                    // Toggling alias mode re-runs the NumberOfAliases check, so a zero count is
                    // flagged only while aliases are used and the error clears when they are
                    // turned off.
                    Validate(nameof(NumberOfAliases));
                }
            }
        }

        private int numberOfAliases;

        public int NumberOfAliases
        {
            get => numberOfAliases;
            set
            {
                if (SetPropertyValue(ref numberOfAliases, value))
                {
                    // Each count change rebuilds the example because the digit count of
                    // NumberOfAliases feeds its length.
                    GenerateAliasExample();
                }
            }
        }

        private string aliasPrefix;

        public string AliasPrefix
        {
            get => aliasPrefix;
            set
            {
                if (SetPropertyValue(ref aliasPrefix, value))
                {
                    // Each prefix change rebuilds the example with the new prefix in front.
                    GenerateAliasExample();
                }
            }
        }

        private string aliasExample;

        public string AliasExample
        {
            get => aliasExample;
            private set => SetPropertyValue(ref aliasExample, value);
        }

        private int activeAliases;

        public int ActiveAliases
        {
            get => activeAliases;
            set => SetPropertyValue(ref activeAliases, value);
        }

        private int totalAliases;

        public int TotalAliases
        {
            get => totalAliases;
            set => SetPropertyValue(ref totalAliases, value);
        }

        private int usedAliases;

        public int UsedAliases
        {
            get => usedAliases;
            set => SetPropertyValue(ref usedAliases, value);
        }

        public ICommand ExportActiveAliasesCommand { get; }

        public ICommand ExportUsedAliasesCommand { get; }

        public ICommand ExportAllAliasesCommand { get; }

        public ICommand ManageAliasesCommand { get; }

        public ICommand AddMoreAliasesCommand { get; }

        private ObservableCollection<UsageTypeItemViewModel> usageTypes;

        public ObservableCollection<UsageTypeItemViewModel> UsageTypes
        {
            get => usageTypes;
            set => SetPropertyValue(ref usageTypes, value);
        }

        private IReadOnlyList<PromoUsageType> selectedUsageTypes;

        public IReadOnlyList<PromoUsageType> SelectedUsageTypes
        {
            // A null backing list reads as a new empty list, so callers can use Contains and Any
            // without null checks.
            get => selectedUsageTypes ?? new List<PromoUsageType>();
            set
            {
                if (SetPropertyValue(ref selectedUsageTypes, value))
                {
                    // Usage types decide which referral and limit controls are enabled, so each
                    // new selection re-applies those rules.
                    OnSelectedUsageTypesChanged();
                }
            }
        }

        private bool isReferringVisible;
        public bool IsReferringVisible
        {
            get => isReferringVisible;
            set => SetPropertyValue(ref isReferringVisible, value);
        }

        private bool isReferringEnabled;

        public bool IsReferringEnabled
        {
            get => isReferringEnabled;
            set => SetPropertyValue(ref isReferringEnabled, value);
        }

        private bool isReferPlayer;

        public bool IsReferPlayer
        {
            get => isReferPlayer;
            set
            {
                if (SetPropertyValue(ref isReferPlayer, value))
                {
                    // Turns referrer validation on or off to match the checkbox.
                    OnIsReferPlayerChanged();
                }
            }
        }

        public FindUserViewModel FindReferrerViewModel { get; }

        /// <summary>
        /// True only when the selected referrer is an Agent or Webmaster; campaign selection and
        /// validation depend on it.
        /// </summary>
        private bool isAffiliate;
        public bool IsAffiliate
        {
            get => isAffiliate;
            set => SetPropertyValue(ref isAffiliate, value);
        }

        private ObservableCollection<GuidItemViewModel> campaigns;

        public ObservableCollection<GuidItemViewModel> Campaigns
        {
            get => campaigns;
            set => SetPropertyValue(ref campaigns, value);
        }

        /// <summary>
        /// Chosen from the referrer's campaigns and saved only when referring an affiliate.
        /// </summary>
        private BLBaseGUID selectedCampaign;
        public BLBaseGUID SelectedCampaign
        {
            get => selectedCampaign;
            set => SetPropertyValue(ref selectedCampaign, value);
        }

        public MaxUsagesNumberLimitViewModel MaxUsagesNumberViewModel { get; }

        public MaxUsagesNumberPerPlayerLimitViewModel MaxUsagesNumberPerPlayerViewModel { get; }

        public MaxUsagePerPeriodLimitViewModel MaxUsagePerPeriodLimitViewModel { get; }

        public MaxUsagePerPeriodLimitViewModel MaxUsagePerUserPerPeriodLimitViewModel { get; }

        public ExpirationDateViewModel ExpirationDateViewModel { get; }

        public MinDepositLimitViewModel MinDepositLimitViewModel { get; }

        public ListLimitViewModel PaymentSystemsLimitViewModel { get; }

        private ObservableCollection<LimitItemViewModel> paymentSystemChanges;

        public ObservableCollection<LimitItemViewModel> PaymentSystemChanges
        {
            get => paymentSystemChanges;
            set => SetPropertyValue(ref paymentSystemChanges, value);
        }

        public FaceLimitViewModel FaceLimitViewModel { get; }

        private ObservableCollection<LimitItemViewModel> facesChanges;

        public ObservableCollection<LimitItemViewModel> FacesChanges
        {
            get => facesChanges;
            set => SetPropertyValue(ref facesChanges, value);
        }

        public AccessRuleSingleSelectionViewModel PlayersFilterViewModel { get; }

        private string status;
        public string Status
        {
            get => status;
            set => SetPropertyValue(ref status, value);
        }

        private bool isActiveStatus;

        public bool IsActiveStatus
        {
            get => isActiveStatus;
            set => SetPropertyValue(ref isActiveStatus, value);
        }

        /// <summary>
        /// This and the Is*Changed flags below are set only by SetOldValues and stay false until it
        /// is called with old values.
        /// </summary>
        private bool hasChanges;

        public bool HasChanges
        {
            get => hasChanges;
            set => SetPropertyValue(ref hasChanges, value);
        }

        private bool isNameChanged;

        public bool IsNameChanged
        {
            get => isNameChanged;
            set => SetPropertyValue(ref isNameChanged, value);
        }

        private bool isTileColorChanged;

        public bool IsTileColorChanged
        {
            get => isTileColorChanged;
            set => SetPropertyValue(ref isTileColorChanged, value);
        }

        private bool isBonusesChanged;

        public bool IsBonusesChanged
        {
            get => isBonusesChanged;
            set => SetPropertyValue(ref isBonusesChanged, value);
        }

        private bool isReferPlayerChanged;

        public bool IsReferPlayerChanged
        {
            get => isReferPlayerChanged;
            set => SetPropertyValue(ref isReferPlayerChanged, value);
        }

        private bool isReferrerChanged;

        public bool IsReferrerChanged
        {
            get => isReferrerChanged;
            set => SetPropertyValue(ref isReferrerChanged, value);
        }

        private bool isSelectedCampaignChanged;

        public bool IsSelectedCampaignChanged
        {
            get => isSelectedCampaignChanged;
            set => SetPropertyValue(ref isSelectedCampaignChanged, value);
        }

        /// <summary>
        /// Kept from OnLoad when the code carries an old-style players filter, so SetOldValues can
        /// compare it with the old values' filter.
        /// </summary>
        private PromoCodeLimitsOldPlayersFilter oldPlayersFilter;

        private bool isPlayersFilterChanged;
        public bool IsPlayersFilterChanged
        {
            get => isPlayersFilterChanged;
            set => SetPropertyValue(ref isPlayersFilterChanged, value);
        }

        public ICommand OpenDocCommand { get; }

        public PromoCodeViewModel(PromotionalCodeBean bean, FindUserViewModel findReferrerViewModel,
                                  PromoCodeService service, IMessenger messenger, BonusService bonusService)
        {
            this.bean = bean;
            this.service = service;
            this.messenger = messenger;
            random = new Random();

            // In View mode IsReadOnly is set here, before the child view models exist, so the
            // read-only propagation at the end of the constructor sees it; Clone leaves
            // NumberOfAliases at 0 while Create starts it at 100.
            switch (bean.OperationType)
            {
                case OperationType.Create:
                    Title = "Create promotional code";
                    IsCreateMode = true;
                    NumberOfAliases = 100;
                    break;

                case OperationType.View:
                    Title = "View promotional code";
                    IsViewMode = true;
                    IsReadOnly = true;
                    break;

                case OperationType.Edit:
                    Title = "Edit promotional code";
                    IsEditMode = true;
                    break;

                case OperationType.Clone:
                    Title = "Clone promotional code";
                    IsCreateMode = true;
                    break;
            }

            GeneratePromoCodeCommand = new DelegateCommand(GeneratePromoCode);

            DescriptionViewModel = new MultiLanguageHtmlTextViewModel();
            DescriptionViewModel.AddLocalizedContent(bean.Languages, bean.DefaultLanguageCode);

            // The three exports differ only in their flags; exporting all passes both active and
            // used as true.
            ExportActiveAliasesCommand = new AsyncCommand(() => ExportAliases(exportActive: true, exportUsed: false));
            ExportUsedAliasesCommand = new AsyncCommand(() => ExportAliases(exportActive: false, exportUsed: true));
            ExportAllAliasesCommand = new AsyncCommand(() => ExportAliases(exportActive: true, exportUsed: true));

            ManageAliasesCommand = new DelegateCommand(ManageAliases);
            AddMoreAliasesCommand = new DelegateCommand(AddMoreAliases);

            IsReferringVisible = bean.ReferringEnabled;

            FindReferrerViewModel = findReferrerViewModel;
            // Referrer search results and clears arrive as messages rather than through direct
            // calls from the search view model.
            messenger.Register<FoundItemSelectedMessage<FoundUserViewModel>>(this, OnReferrerSelected);
            messenger.Register<FoundItemClearedMessage>(this, OnReferrerCleared);

            // Alias dialogs opened by ManageAliases and AddMoreAliases receive the same messenger,
            // and these handlers keep the counters in step with them.
            messenger.Register<AliasesAddedMessage>(this, OnAliasesAdded);
            messenger.Register<AliasesDeletedMessage>(this, OnAliasesDeleted);

            MaxUsagesNumberViewModel = new MaxUsagesNumberLimitViewModel(bean.OperationType, messenger);
            // The per-player limit receives the overall usage limit view model along with the
            // messenger.
            MaxUsagesNumberPerPlayerViewModel = new MaxUsagesNumberPerPlayerLimitViewModel(MaxUsagesNumberViewModel, messenger);
            // Both period limits are built from the same list of period unit names.
            MaxUsagePerPeriodLimitViewModel = new MaxUsagePerPeriodLimitViewModel(bean.PeriodUnitTypeNames);
            MaxUsagePerUserPerPeriodLimitViewModel = new MaxUsagePerPeriodLimitViewModel(bean.PeriodUnitTypeNames);
            ExpirationDateViewModel = new ExpirationDateViewModel();
            MinDepositLimitViewModel = new MinDepositLimitViewModel();
            PaymentSystemsLimitViewModel = new ListLimitViewModel();
            FaceLimitViewModel = new FaceLimitViewModel();
            // AllowNullItem lets the players filter be left empty, which Save writes as the filter
            // key.
            PlayersFilterViewModel = new AccessRuleSingleSelectionViewModel(service.PlayersFilterNavigationService, null)
            {
                AllowNullItem = true
            };
            BonusSettingsListViewModel = new BonusSettingsListViewModel(bonusService);

            // Copies the mode's read-only state into each child; it is done once here, so a later
            // change to IsReadOnly does not reach them.
            DescriptionViewModel.IsReadOnly = IsReadOnly;
            FindReferrerViewModel.IsReadOnly = IsReadOnly;

            MaxUsagesNumberViewModel.SetReadOnly(IsReadOnly);
            MaxUsagesNumberPerPlayerViewModel.SetReadOnly(IsReadOnly);
            MaxUsagePerPeriodLimitViewModel.SetReadOnly(IsReadOnly);
            MaxUsagePerUserPerPeriodLimitViewModel.SetReadOnly(IsReadOnly);
            ExpirationDateViewModel.SetReadOnly(IsReadOnly);
            MinDepositLimitViewModel.SetReadOnly(IsReadOnly);
            PaymentSystemsLimitViewModel.SetReadOnly(IsReadOnly);
            FaceLimitViewModel.SetReadOnly(IsReadOnly);
            PlayersFilterViewModel.IsReadOnly = IsReadOnly;
            BonusSettingsListViewModel.IsReadOnly = IsReadOnly;

            OpenDocCommand = new DelegateCommand(() => WebDocPages.DOCS_URL_PROMOCODES_START.Open(bean.WebDocPageUrl));

            // Regex mask that the view applies to the promo code name input.
            PromoCodeMask = LocalValidityMasks.PromoCode.RegExpMask;
        }

        private void GeneratePromoCode()
        {
            // Replaces the name with six random upper-case characters.
            Name = GenerateRandomString(RANDOM_PROMO_CODE_NAME_LENGTH);
        }

        /// <summary>
        /// Builds a sample alias from the prefix plus random characters. The random part fills the
        /// row up to at least six characters, or to prefix length plus the digit count of
        /// NumberOfAliases, and is never shorter than three. With prefix "AB" and 100 aliases: 2 +
        /// 3 = 5, row length max(5, 6) = 6, random part max(4, 3) = 4. With an eight-letter prefix
        /// and 100 aliases: row 11, random part 3. With no prefix the example is six random
        /// characters.
        /// </summary>
        private void GenerateAliasExample()
        {
            var numberLength = NumberOfAliases.ToString().Length;
            var prefixLength = string.IsNullOrEmpty(AliasPrefix) ? 0 : AliasPrefix.Length;

            var rowLength = Math.Max(prefixLength + numberLength, RANDOM_PROMO_CODE_NAME_LENGTH);
            var randomLength = Math.Max(rowLength - prefixLength, 3);

            AliasExample = AliasPrefix + GenerateRandomString(randomLength);
        }

        private string GenerateRandomString(int length)
        {
            // Upper-cased so the generated name or example is all capitals.
            return StringUtils.GenerateRandomDigitsAndChars(length, random).ToUpper();
        }

        private void OnAliasesAdded(AliasesAddedMessage message)
        {
            // New aliases are counted as active and added to the total; the used count stays the
            // same.
            ActiveAliases += message.Count;
            TotalAliases += message.Count;
        }

        /// <summary>
        /// After a delete the counters are rebuilt from the remaining list rather than adjusted;
        /// for example 5 remaining with 2 used gives total 5, used 2, active 3.
        /// </summary>
        private void OnAliasesDeleted(AliasesDeletedMessage message)
        {
            TotalAliases = message.RemainingAliases.Count;
            UsedAliases = message.RemainingAliases.Count(@alias => @alias.Status == PromoCodeAliasStatus.Used);
            ActiveAliases = TotalAliases - UsedAliases;
        }

        /// <summary>
        /// IsLoading brackets only the request; a failed export shows no file dialog and a thrown
        /// one is reported through MessageHelper.ProcessError.
        /// </summary>
        private async Task ExportAliases(bool exportActive, bool exportUsed)
        {
            IsLoading = true;
            try
            {
                var result = await service.PromoCodeRepository.ExportAliases(bean.PromoCode.Guid, exportActive, exportUsed);
                // Cleared as soon as the request returns so the save dialog is not shown under the
                // loading state.
                IsLoading = false;

                if (result.IsFailure)
                {
                    return;
                }

                GUIUtils.ShowSaveCSVFileDialog(result.Value.Data);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Opens a non-modal alias list window; editing is allowed in every mode except View.
        /// </summary>
        private void ManageAliases()
        {
            var viewModel = new ViewAliasesViewModel
            (
                bean.PromoCode,
                service.PromoCodeRepository,
                canEdit: bean.OperationType != OperationType.View,
                messenger
            );

            var dialog = new ViewAliasesWindow(viewModel);
            dialog.Show();
        }

        /// <summary>
        /// Opens a non-modal dialog for adding aliases to the current promo code.
        /// </summary>
        private void AddMoreAliases()
        {
            var viewModel = new AddAliasesViewModel(bean.PromoCode, service.PromoCodeRepository, messenger);
            var dialog = new AddAliasesWindow(viewModel);
            dialog.Show();
        }

        private void OnSelectedUsageTypesChanged()
        {
            // Passes the selection to the bean first; the null-conditional guards the call in case
            // the bean is absent.
            bean?.UsageTypesChanged(SelectedUsageTypes);

            // Referral is allowed only for codes used by new players at registration; dropping
            // that type also clears IsReferPlayer, which turns referrer validation off.
            IsReferringEnabled = SelectedUsageTypes.Contains(PromoUsageType.NewUser);
            if (!IsReferringEnabled)
            {
                IsReferPlayer = false;
            }

            // Per-player limits apply to either existing-player type, while the deposit minimum
            // and payment-system limit apply only when the code is used together with a deposit.
            var isExistingPlayerWithDeposit = SelectedUsageTypes.Contains(PromoUsageType.ExistingUserAndDeposit);
            var isExistingPlayer = SelectedUsageTypes.Contains(PromoUsageType.ExistingUser);
            MaxUsagesNumberPerPlayerViewModel.IsEnabled = isExistingPlayerWithDeposit || isExistingPlayer;
            MinDepositLimitViewModel.IsEnabled = isExistingPlayerWithDeposit;
            PaymentSystemsLimitViewModel.IsEnabled = isExistingPlayerWithDeposit;
            MaxUsagePerUserPerPeriodLimitViewModel.IsEnabled = isExistingPlayerWithDeposit || isExistingPlayer;
        }

        private void OnIsReferPlayerChanged()
        {
            FindReferrerViewModel.SetCanValidate(IsReferPlayer);
        }

        /// <summary>
        /// Reads the referrer from FindReferrerViewModel rather than from the message. For a
        /// non-affiliate it returns without touching Campaigns or SelectedCampaign.
        /// </summary>
        private async void OnReferrerSelected(FoundItemSelectedMessage<FoundUserViewModel> message)
        {
            var user = FindReferrerViewModel.SelectedItem;
            var userType = bean.UserTypes;
            IsAffiliate = new[] { userType.Agent, userType.Webmaster }.Contains(user.User.UserType);

            if (!IsAffiliate)
            {
                return;
            }

            try
            {
                var campaigns = await service.GetUserCampaigns(user.User.UserType, user.User.Guid);

                Campaigns = ComboUtils.GetGuidItemViewModels(campaigns);

                // A campaign already chosen is kept if the new list still contains it; otherwise
                // the first key is taken. With an empty list the selection is left as is and the
                // validation below reports that no campaigns exist.
                if (campaigns.Any())
                {
                    if (SelectedCampaign == null || !campaigns.ContainsKey(SelectedCampaign))
                    {
                        SelectedCampaign = campaigns.Keys.First();
                    }
                }

                // Validated explicitly because SelectedCampaign may not have changed, so its
                // setter would not trigger validation.
                Validate(nameof(SelectedCampaign));
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// Only the affiliate flag is reset; the campaign list and selection keep their values.
        /// </summary>
        private void OnReferrerCleared(FoundItemClearedMessage message)
        {
            IsAffiliate = false;
        }

        /// <summary>
        /// Must run before OnLoad: OnLoad reads the visibility flags set here to decide whether to
        /// fill the deposit and payment-system limits. New-player usage is listed and preselected
        /// only when the bean enables it, the deposit type only when deposits are enabled, and
        /// standalone existing-player use is always listed.
        /// </summary>
        public void Load()
        {
            var usageTypes = new ObservableCollection<UsageTypeItemViewModel>();
            var selectedUsageTypes = new List<PromoUsageType>();
            if (bean.NewUserPromoUsageEnabled)
            {
                usageTypes.Add(new UsageTypeItemViewModel(PromoUsageType.NewUser, "New players during registration"));
                selectedUsageTypes.Add(PromoUsageType.NewUser);
            }

            var depositsFeatureEnabled = bean.DepositsFeatureEnabled;
            if (depositsFeatureEnabled)
            {
                usageTypes.Add(new UsageTypeItemViewModel(PromoUsageType.ExistingUserAndDeposit, "Existing players together with deposit"));
            }

            usageTypes.Add(new UsageTypeItemViewModel(PromoUsageType.ExistingUser, "Existing players as standalone Promotional Code"));

            UsageTypes = usageTypes;
            // Setting the selection runs OnSelectedUsageTypesChanged, so the dependent controls
            // get enabled or disabled for the default selection.
            SelectedUsageTypes = selectedUsageTypes;

            MinDepositLimitViewModel.IsVisible = depositsFeatureEnabled;
            PaymentSystemsLimitViewModel.IsVisible = depositsFeatureEnabled;

            // Called directly because IsReferPlayer may still hold its default and its setter
            // would not fire.
            OnIsReferPlayerChanged();

            // Left set for the data loading step; OnLoad clears it when it starts filling the
            // properties.
            IsLoading = true;
        }

        public void OnLoad()
        {
            IsLoading = false;
            var promoCode = bean.PromoCode;
            Name = promoCode.Name;
            UseViaAlias = promoCode.UseViaAlias;
            // Alias codes get alias counters and prefix; other codes get description and tile
            // color instead, so each kind loads only its own fields.
            if (UseViaAlias)
            {
                var totalAliasesNumber = promoCode.ActiveAliases + promoCode.UsedAliases;
                NumberOfAliases = totalAliasesNumber < maxNumberOfAliases ? totalAliasesNumber : 0;
                AliasPrefix = promoCode.AliasPrefix;
                ActiveAliases = promoCode.ActiveAliases;
                UsedAliases = promoCode.UsedAliases;
                TotalAliases = totalAliasesNumber;
            }
            else
            {
                if (promoCode.Descriptions != null)
                {
                    DescriptionViewModel.SetContent(promoCode.Descriptions);
                }

                TileColor = promoCode.TileColor;
            }

            var keyConverter = new PromoUsageTypeEnumConverter(bean.TransactionPromoCodeType);
            // Replaces the default selection from Load with the stored usage type ids converted to
            // enum values.
            SelectedUsageTypes = promoCode.UsageTypes.Select(keyConverter.CreateEnum).ToList();

            // Setting IsReferPlayer before selecting the referrer turns on referrer validation for
            // the selection.
            IsReferPlayer = promoCode.Referrer != null;
            if (IsReferPlayer)
            {
                FindReferrerViewModel.Select(new FoundUserRow(promoCode.Referrer));
                if (promoCode.ReferrerCampaignId != null)
                {
                    SelectedCampaign = promoCode.ReferrerCampaignId;
                }
            }

            var limits = promoCode.Limits;

            // The current usage count is always passed; the maximum is checked and filled only
            // when the limit has a value.
            MaxUsagesNumberViewModel.SetUsagesNumber(promoCode.UsageNumber);

            var maxUsageNumber = limits.MaxUsageNumber;
            if (maxUsageNumber.HasValue)
            {
                MaxUsagesNumberViewModel.IsChecked = true;
                MaxUsagesNumberViewModel.Value = maxUsageNumber.Value;
            }

            var maxUsageNumberPerUser = limits.MaxUsageNumberPerUser;
            if (maxUsageNumberPerUser.HasValue)
            {
                MaxUsagesNumberPerPlayerViewModel.IsChecked = true;
                MaxUsagesNumberPerPlayerViewModel.Value = maxUsageNumberPerUser.Value;
            }

            MaxUsagePerPeriodLimitViewModel.SetValue(limits.MaxUsagePerPeriod);
            MaxUsagePerUserPerPeriodLimitViewModel.SetValue(limits.MaxUsagePerUserPerPeriod);

            var expirationDate = limits.ExpirationDate;
            if (expirationDate.HasValue)
            {
                ExpirationDateViewModel.IsChecked = true;
                ExpirationDateViewModel.Value = expirationDate.Value;
            }

            // Minimum deposit and payment-system limits are filled only when Load made them
            // visible, that is when deposits are enabled.
            if (MinDepositLimitViewModel.IsVisible)
            {
                MinDepositLimitViewModel.Bean = bean.CurrenciesBean;
                var minDepositValue = limits.MinDepositAmount;
                if (minDepositValue != null && minDepositValue.Any())
                {
                    MinDepositLimitViewModel.IsChecked = true;
                    MinDepositLimitViewModel.Value = minDepositValue;
                }
            }

            if (PaymentSystemsLimitViewModel.IsVisible)
            {
                PaymentSystemsLimitViewModel.SetItems(bean.PaymentSystems, limits.AllowedPaymentSystem);
            }

            FaceLimitViewModel.Init(bean.FacesByDomains);
            var allowedFaces = limits.AllowedFaces;
            if (allowedFaces != null && allowedFaces.Any())
            {
                FaceLimitViewModel.IsChecked = true;
                FaceLimitViewModel.Value = allowedFaces;
            }

            // Active is decided by comparing with the bean's Active status, and the display text
            // is looked up only for a non-null status.
            IsActiveStatus = bean.TransactionPromoCodeStatus.Active.Equals(promoCode.Status);
            if (promoCode.Status != null)
            {
                Status = bean.TransactionPromoCodeStatusesDictionary[promoCode.Status];
            }

            // An old-style filter cannot be shown from the normal filter list, so a single
            // placeholder item with an empty GUID and the promo code's name is shown and selected
            // instead.
            if (limits.OldPlayersFilter != null)
            {
                oldPlayersFilter = limits.OldPlayersFilter;
                var selectedItem = new AccessRuleItemViewModel(BLBaseGUID.EmptyGuid, promoCode.Name, false);
                PlayersFilterViewModel.Items = new ObservableCollection<AccessRuleItemViewModel>
                {
                    selectedItem
                };
                PlayersFilterViewModel.SelectedItem = selectedItem;
            }
            else
            {
                PlayersFilterViewModel.SetData(bean.PlayerFilterItems);
                PlayersFilterViewModel.SelectedKey = limits.PlayersFilterId;
            }

            BonusSettingsListViewModel.SetData(promoCode.BonusesSettings, bean.BonusSettingsData);
        }

        /// <summary>
        /// Switches the window into change display by comparing the loaded values with an older
        /// copy; it expects OnLoad to have run, and a null copy leaves every change flag false.
        /// </summary>
        public void SetOldValues(BLPromoCode oldValues)
        {
            if (oldValues == null)
            {
                return;
            }

            Title = "View promotional code changes";
            HasChanges = true;

            IsNameChanged = Name != oldValues.Name;
            IsTileColorChanged = TileColor != oldValues.TileColor;

            var keyConverter = new PromoUsageTypeEnumConverter(bean.TransactionPromoCodeType);

            // A usage type is marked changed when it is selected now but absent in the old ids, or
            // the reverse.
            foreach (var usageTypeItem in UsageTypes)
            {
                usageTypeItem.IsChanged = SelectedUsageTypes.Contains(usageTypeItem.Key) != oldValues.UsageTypes.Contains(keyConverter.CreateId(usageTypeItem.Key));
            }

            // Bonus changes are compared against the settings held in the bean's bonus settings
            // bean, not the list view model.
            var newBonusSettings = bean.BonusSettingsBean.BonusSettings;
            var oldBonusSettings = oldValues.BonusesSettings;
            IsBonusesChanged = !CollectionUtils.SequenceEqual(newBonusSettings, oldBonusSettings);

            IsReferPlayerChanged = IsReferPlayer != (oldValues.Referrer != null);
            // Comparing GUIDs with Equals treats no referrer on both sides as unchanged.
            IsReferrerChanged = !Equals(FindReferrerViewModel.SelectedItem?.User.Guid, oldValues.Referrer?.Guid);
            IsSelectedCampaignChanged = !Equals(SelectedCampaign, oldValues.ReferrerCampaignId);

            var limits = oldValues.Limits;
            MaxUsagesNumberViewModel.SetOldValue(limits.MaxUsageNumber);
            MaxUsagesNumberPerPlayerViewModel.SetOldValue(limits.MaxUsageNumberPerUser);
            MaxUsagePerPeriodLimitViewModel.SetOldValue(limits.MaxUsagePerPeriod);
            MaxUsagePerUserPerPeriodLimitViewModel.SetOldValue(limits.MaxUsagePerUserPerPeriod);
            ExpirationDateViewModel.SetOldValue(limits.ExpirationDate);
            MinDepositLimitViewModel.SetOldValue(limits.MinDepositAmount);
            PaymentSystemsLimitViewModel.SetOldValue(limits.AllowedPaymentSystem);
            FaceLimitViewModel.SetOldValue(limits.AllowedFaces);

            // When the old values carry an old-style filter it is compared with the one kept by
            // OnLoad; otherwise the selected filter key is compared with the old id.
            if (limits.OldPlayersFilter != null)
            {
                IsPlayersFilterChanged = !Equals(oldPlayersFilter, limits.OldPlayersFilter);
            }
            else
            {
                IsPlayersFilterChanged = !Equals(PlayersFilterViewModel.SelectedKey, limits.PlayersFilterId);
            }

            // Null lists count as empty, and both lists are turned into payment system names
            // through the bean's lookup before GetChanges builds the rows, old list first.
            var newPaymentSystems = PaymentSystemsLimitViewModel.Value ?? new List<BLBaseGUID>();
            var oldPaymentSystems = limits.AllowedPaymentSystem ?? new List<BLBaseGUID>();
            var paymentSystemChanges = GetChanges(
                                                  oldPaymentSystems.Select(id => bean.PaymentSystems[id]).ToList(),
                                                  newPaymentSystems.Select(id => bean.PaymentSystems[id]).ToList());
            PaymentSystemChanges = new ObservableCollection<LimitItemViewModel>(paymentSystemChanges);

            // Faces are compared as strings directly, with null lists treated as empty.
            var newFaces = FaceLimitViewModel.Value ?? new List<string>();
            var oldFaces = limits.AllowedFaces ?? new List<string>();
            var facesChanges = GetChanges(oldFaces, newFaces);
            FacesChanges = new ObservableCollection<LimitItemViewModel>(facesChanges);
        }

        /// <summary>
        /// Writes every property back into the bean's promo code and saves it through the service;
        /// answering No to the prompt returns before any field is changed.
        /// </summary>
        protected override async Task Save()
        {
            // The prompt appears only when the code has no bonuses and no referrer.
            if (!BonusSettingsListViewModel.BonusList.Any() && !IsReferPlayer)
            {
                var answer = MessageHelper.ShowQuestionMessage("Code will not give any rewards for refer player.\n" +
                                                               "Do you want to create code anyway?");
                if (answer == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }

            var promoCode = bean.PromoCode;
            promoCode.Name = Name;

            // Alias mode, count and prefix are written only when creating, so editing never
            // changes them; with aliases off the count is 0 and the prefix empty.
            if (IsCreateMode)
            {
                promoCode.UseViaAlias = UseViaAlias;
                promoCode.ActiveAliases = UseViaAlias ? NumberOfAliases : 0;
                promoCode.AliasPrefix = UseViaAlias ? AliasPrefix : string.Empty;
            }

            // Description and tile color are saved only for codes not used through aliases.
            if (!UseViaAlias)
            {
                promoCode.Descriptions = DescriptionViewModel.GetContent();
                promoCode.TileColor = TileColor;
            }

            var keyConverter = new PromoUsageTypeEnumConverter(bean.TransactionPromoCodeType);
            promoCode.UsageTypes = SelectedUsageTypes.Select(keyConverter.CreateId).ToList();
            promoCode.BonusesSettings = BonusSettingsListViewModel.GetBonusSettings();
            // The campaign is saved only when referring an affiliate; in every other case it is
            // cleared.
            promoCode.Referrer = IsReferPlayer ? FindReferrerViewModel.SelectedItem.User : null;
            promoCode.ReferrerCampaignId = IsReferPlayer && IsAffiliate ? SelectedCampaign : null;

            var limits = promoCode.Limits;
            // Each unchecked limit is saved as null, which clears it on the promo code.
            limits.MaxUsageNumber = MaxUsagesNumberViewModel.IsChecked ? MaxUsagesNumberViewModel.Value : default(long?);
            limits.MaxUsageNumberPerUser = MaxUsagesNumberPerPlayerViewModel.IsChecked ? MaxUsagesNumberPerPlayerViewModel.Value : default(long?);
            limits.SetMaxUsagePerPeriod(MaxUsagePerPeriodLimitViewModel.GetValue());
            limits.SetMaxUsagePerUserPerPeriod(MaxUsagePerUserPerPeriodLimitViewModel.GetValue());
            limits.ExpirationDate = ExpirationDateViewModel.IsChecked ? ExpirationDateViewModel.Value : default(DateTime?);
            limits.MinDepositAmount = MinDepositLimitViewModel.IsChecked ? MinDepositLimitViewModel.Value : null;
            limits.AllowedPaymentSystem = PaymentSystemsLimitViewModel.IsChecked ? PaymentSystemsLimitViewModel.Value : null;
            limits.AllowedFaces = FaceLimitViewModel.IsChecked ? FaceLimitViewModel.Value : null;
            limits.PlayersFilterId = PlayersFilterViewModel.SelectedKey;

            var statusConvert = bean.TransactionPromoCodeStatus;
            promoCode.Status = IsActiveStatus ? statusConvert.Active : statusConvert.Inactive;

            // The result is reported to the base class, then to PromoCodeSaved, and only after
            // that are logic errors shown, so listeners hear about failed saves too.
            var result = await service.SavePromoCode(promoCode);

            OnSave(result.IsLoaded);

            var changedItem = result
                              .ChangedObjects
                              .OfType<BLPromoCodeListItem>()
                              .FirstOrDefault();

            PromoCodeSaved?.Invoke(result.IsLoaded, changedItem);

            if (result.LogicErrors.Any())
            {
                GUIUtils.ShowLogicErrorMessages(result.LogicErrors);
            }
        }

        /// <summary>
        /// Yields errors only for the property being validated: a non-positive alias count while
        /// aliases are used, an empty usage type selection, or no campaigns while referring an
        /// affiliate.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // For example, with UseViaAlias true and NumberOfAliases 0 this reports a value that
            // must be positive; with UseViaAlias false the same count passes.
            if (propertyName == nameof(NumberOfAliases) && UseViaAlias && NumberOfAliases <= 0)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE, false);
            }

            if (propertyName == nameof(SelectedUsageTypes))
            {
                // The getter returns an empty list rather than null, so clearing every usage type
                // reports an error here.
                if (SelectedUsageTypes == null || !SelectedUsageTypes.Any())
                {
                    yield return new ValidationError("Please select at least one usage method", false);
                }
            }

            // This runs when OnReferrerSelected asks for SelectedCampaign validation, and it
            // passes as soon as the campaign list has any item.
            if (propertyName == nameof(SelectedCampaign) && IsReferPlayer && IsAffiliate)
            {
                if (Campaigns == null || !Campaigns.Any())
                {
                    yield return new ValidationError("No campaigns to refer players", false);
                }
            }
        }
    }
}
