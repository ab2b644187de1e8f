/*
 * Backs a form that edits one news record. Init loads reference data from a NewsBean, and it must
 * run before Create, Edit or Clone, because defaults, week days and category handling all read
 * that bean. Edit and Clone first apply the defaults, then overwrite them with the stored record
 * fetched from NewsService. Choosing a category rebuilds the list of content editors from that
 * category's content formats. Save builds a News with its schedule from the current property
 * values and passes the service result to OnSave.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.View
{
using CSharpFunctionalExtensions;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.WeekDay;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Schedule.Week.View;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

internal class NewsViewModel : AsyncValidateSaveViewModel
{
    /// <summary>
    /// Set by Create, Edit or Clone. SetDefault picks a first category only for Create.
    /// OnCategoryChanged reselects the stored access rule for Edit and Clone. Save sends the
    /// existing id only for Edit, so a clone is saved with a null id.
    /// </summary>
    private OperationType operationType;
    private readonly NewsService newsService;
    private readonly PlayerAccessRuleService playerAccessRuleService;
    private readonly NewsContentViewModelFactory newsContentViewModelFactory;

    private NewsBean bean;
    /// <summary>
    /// Filled by SetNews when a record is loaded and null after Create. Save reads its Id in Edit
    /// mode, and OnCategoryChanged reads its rule GUID in Edit or Clone mode.
    /// </summary>
    private News news;

    private string caption;
    private string name;
    private ObservableCollection<GuidItemViewModel> categories;
    private BLBaseGUID selectedCategory;
    private NewsFacesViewModel faces;
    private bool accessRulesVisible;
    private ObservableCollection<INewsContentViewModel<LocalizedContentViewModel>> contentViewModels;
    private INewsContentViewModel<LocalizedContentViewModel> selectedContentViewModel;
    private LocalDateTime publishDate;
    private bool showOn;
    private ObservableCollection<ItemViewModel<DayOfWeek>> weekDays;
    private IReadOnlyList<DayOfWeek> selectedWeekDays;
    private LocalTime fromTime;
    private LocalTime toTime;
    private bool archiveOn;
    private LocalDateTime archiveDate;
    private string timeZoneShortName;

    /// <summary>
    /// Caches content editors by news type code, so each type's editors are created and initialized
    /// once. Content typed into one category survives switching to another category and back.
    /// </summary>
    private readonly IDictionary<BLBaseGUID, IReadOnlyList<INewsContentViewModel<LocalizedContentViewModel>>> createdViewModels;
    private int priority;

    public NewsViewModel(
        NewsService newsService,
        NewsContentViewModelFactory newsContentViewModelFactory,
        NewsFacesViewModel facesViewModel,
        PlayerAccessRuleService playerAccessRuleService,
        AccessRuleNavigationService accessRuleNavigationService,
        IEnumerable<string> timeZoneIds)
    {
        this.playerAccessRuleService = playerAccessRuleService;
        this.newsService = newsService;
        this.newsContentViewModelFactory = newsContentViewModelFactory;

        Faces = facesViewModel;

        UserRuleViewModel = new AccessRuleSingleSelectionViewModel(accessRuleNavigationService) { AllowNullItem = true };
        TimeZoneViewModel = new TimeZoneViewModel(timeZoneIds, OnTimeZoneChanged);
        ContentViewModels = new ObservableCollection<INewsContentViewModel<LocalizedContentViewModel>>();


        CategoryChangedCommand = new AsyncCommand(OnCategoryChanged);
        ChangeArchiveDateCommand = new DelegateCommand<bool>(OnChangeArchiveDate);

        createdViewModels = new Dictionary<BLBaseGUID, IReadOnlyList<INewsContentViewModel<LocalizedContentViewModel>>>();
    }

    public ICommand CategoryChangedCommand { get; }
    public ICommand ChangeArchiveDateCommand { get; }

    public AccessRuleSingleSelectionViewModel UserRuleViewModel { get; }

    public TimeZoneViewModel TimeZoneViewModel { get; }
    public ObservableCollection<INewsContentViewModel<LocalizedContentViewModel>> ContentViewModels
    {
        get => contentViewModels;
        private set => SetPropertyValue(ref contentViewModels, value);
    }

    public INewsContentViewModel<LocalizedContentViewModel> SelectedContentViewModel
    {
        get => selectedContentViewModel;
        set => SetPropertyValue(ref selectedContentViewModel, value);

    }

    public string Caption
    {
        get => caption;
        private set => SetPropertyValue(ref caption, value);
    }

    [Required(ErrorMessageResourceName = "NAME_CANT_BE_EMPTY", ErrorMessageResourceType = typeof(Resources))]
    [StringLength(50)]
    public string Name
    {
        get => name;
        set => SetPropertyValue(ref name, value);
    }

    public int Priority
    {
        get => priority;
        set => SetPropertyValue(ref priority, value);
    }

    public ObservableCollection<GuidItemViewModel> Categories
    {
        get => categories;
        private set => SetPropertyValue(ref categories, value);
    }

    public BLBaseGUID SelectedCategory
    {
        get => selectedCategory;
        set
        {
            // The content list is rebuilt only when the value really changes, so setting the same
            // category again keeps the current editors.
            if (SetPropertyValue(ref selectedCategory, value))
            {
                OnSelectedCategory();
            }
        }
    }

    private void OnSelectedCategory()
    {
            // Reads the bean, so this setter fails if it runs before Init.
            var newsType = bean.NewsTypesConfig.GeNewsType(SelectedCategory);
            SetContentViewModels(newsType);
    }

    public NewsFacesViewModel Faces
    {
        get => faces;
        private set => SetPropertyValue(ref faces, value);
    }

    public bool AccessRulesVisible
    {
        get => accessRulesVisible;
        private set => SetPropertyValue(ref accessRulesVisible, value);
    }

    public LocalDateTime PublishDate 
    { 
        get => publishDate;
        set
        {
            if (SetPropertyValue(ref publishDate, value))
            {
                // ArchiveDate's validation compares it with PublishDate, so changing PublishDate
                // can create or clear that error.
                Validate(nameof(ArchiveDate));
            }
        }
    }

    public bool ShowOn
    {
        get => showOn;
        set => SetPropertyValue(ref showOn, value);
    }

    public ObservableCollection<ItemViewModel<DayOfWeek>> WeekDays
    {
        get => weekDays;
        set => SetPropertyValue(ref weekDays, value);
    }

    public IReadOnlyList<DayOfWeek> SelectedWeekDays
    {
        get => selectedWeekDays;
        set
        {
            if (SetPropertyValue(ref selectedWeekDays, value))
            {
                OnSelectedWeekDays();
            }
        }
    }

    private void OnSelectedWeekDays()
    {
            // A null or empty selection is replaced by every week day, so the selection is never
            // left empty. The setter re-enters here once with a non-empty list, and that stops the
            // recursion.
            if (SelectedWeekDays == null || !SelectedWeekDays.Any())
            {
                SelectAllWeekDays();
            }
    }

    private void SelectAllWeekDays()
    {
        SelectedWeekDays = bean.WeekDayNames.Select(weekDayName => weekDayName.DayOfWeek).ToList();
    }

    public LocalTime FromTime
    {
        get => fromTime;
        set => SetPropertyValue(ref fromTime, value);
    }

    public LocalTime ToTime
    {
        get => toTime;
        set => SetPropertyValue(ref toTime, value);
    }

    public bool ArchiveOn
    {
        get => archiveOn;
        set
        {
            if (SetPropertyValue(ref archiveOn, value))
            {
                OnArchiveOn();
            }
        }
    }

    private void OnArchiveOn()
    {
        Validate(nameof(ArchiveDate));
    }

    public LocalDateTime ArchiveDate
    {
        get => archiveDate;
        set => SetPropertyValue(ref archiveDate, value);
    }

    public string TimeZoneShortName
    {
        get => timeZoneShortName;
        private set => SetPropertyValue(ref timeZoneShortName, value);
    }

    private void OnTimeZoneChanged(DateTimeZone timeZone)
    {
        // Passed to TimeZoneViewModel as its change callback, so the displayed short name follows
        // the selected zone.
        TimeZoneShortName = timeZone.GetShortName();
    }

    private void OnChangeArchiveDate(bool valueAccepted)
    {
        // The date is extended to the day only when the editor reports the value as accepted. A
        // rejected edit leaves ArchiveDate unchanged.
        if (valueAccepted)
        {
            ArchiveDate = ArchiveDate.ExtendToDay();
        }
    }

    private async Task OnCategoryChanged()
    {
        // Runs as a command, separate from the SelectedCategory setter. It decides whether the
        // access-rule picker is shown and fills it for the chosen type.
        var newsType = bean.NewsTypesConfig.GeNewsType(SelectedCategory);
        if (newsType.UserAccessArea is not null)
        {
            AccessRulesVisible = true;
            var localRules = await playerAccessRuleService.LoadAccessRules(newsType.UserAccessArea);
            // If loading fails, the picker stays visible with whatever items it already had.
            if (localRules.IsLoaded)
            {
                UserRuleViewModel.SetData(localRules.Objects);
                if (operationType is OperationType.Edit or OperationType.Clone)
                {
                    // The rule list has just been reloaded, so the stored rule is selected again
                    // for an existing or cloned record.
                    UserRuleViewModel.SelectedKey = news.UacRuleGuid;
                }
            }
        }
        else
        {
            AccessRulesVisible = false;
        }
    }

    public void Init(NewsBean bean)
    {
        this.bean = bean;
        Categories = bean.NewsTypes.GetGuidItemViewModels();
        Faces.Init(bean.FacesByDomains);
        // Builds the week-day choices from the bean's names, using the short names as labels.
        WeekDays = new ObservableCollection<ItemViewModel<DayOfWeek>>(
            bean.WeekDayNames.Select(weekDay => new DayOfWeekItemViewModel(weekDay.DayOfWeek, weekDay.Name, weekDay.ShortName)));
    }

    private void SetDefault()
    {
        // Only Create picks the first category, and First throws if the bean has no news types.
        // Edit and Clone take the category from the stored record instead.
        if (operationType == OperationType.Create)
        {
            SelectedCategory = Categories.First().Key;
        }
        Faces.SelectAll();
        // The time zone is reset before PublishDate because the default publish time is "now" in
        // the selected zone.
        TimeZoneViewModel.SetDefault();

        PublishDate = TimeZoneViewModel.SelectedTimeZoneItem.ZonedNow.LocalDateTime;
        FromTime = LocalTime.Midnight;
        // ToTime is set to the last instant of the day, so the default show window is the whole
        // day.
        ToTime = LocalTime.MaxValue;
        // Derived from PublishDate, so this must come after the line above.
        ArchiveDate = PublishDate.ExtendToDay();
        Priority = 100;
        SelectAllWeekDays();
    }


    private void SetContentViewModels(NewsType newsType)
    {
        // Types are cached by Code, so two types with the same code share one set of editors.
        var key = newsType.Code;
        IReadOnlyList<INewsContentViewModel<LocalizedContentViewModel>> viewModels;
        if (createdViewModels.ContainsKey(key))
        {
            viewModels = createdViewModels[key];
        }
        else
        {
            viewModels = newsContentViewModelFactory.CreateViewModels(newsType.ContentFormats);
            createdViewModels.Add(key, viewModels);
            foreach (var viewModel in viewModels)
            {
                // Only newly created editors are initialized. Cached ones keep their earlier state
                // and data.
                viewModel.Init(bean, newsType.LinkTypes);
            }
        }

        // The existing collection is refilled rather than replaced, so anything bound to this
        // instance sees the new items.
        ContentViewModels.Clear();
        foreach (var viewModel in viewModels)
        {
            ContentViewModels.Add(viewModel);
        }
        // First throws if the news type has no content formats.
        SelectedContentViewModel = ContentViewModels.First();
    }

    public void Create()
    {
        Caption = "Add news record";
        operationType = OperationType.Create;
        SetDefault();
    }

    public void Edit(BLBaseGUID newsId)
    {
        Edit(newsId, "Edit news", OperationType.Edit);
    }

    public void Clone(BLBaseGUID newsId)
    {
        Edit(newsId, "Clone news", OperationType.Clone);
    }

    /// <summary>
    /// The method is async void, so callers cannot await it. Every failure, including a null id, is
    /// caught here and passed to ProcessError.
    /// </summary>
    private async void Edit(BLBaseGUID newsId, string caption, OperationType operationType)
    {
        try
        {
            Caption = caption;
            this.operationType = operationType;
            await LoadNews(newsId);
        }
        catch (Exception exception)
        {
            exception.ProcessError();
        }
    }

    private async Task LoadNews(BLBaseGUID newsId)
    {
        if (newsId is null)
        {
            throw new ArgumentNullException(nameof(newsId));
        }
        // Save stays disabled while loading, and stays disabled if the call result is not loaded.
        SaveEnabled = false;
        var callResult = await newsService.GetNewsData(newsId);
        if (callResult.IsLoaded)
        {
            SaveEnabled = true;
            // The defaults are applied first, so parts the stored record lacks, such as show-on
            // days or an archive date, keep default values.
            SetDefault();
            SetNews(callResult.Value);
        }
    }

    /// <summary>
    /// Searches only the editors of the current category, so the category must already be set. A
    /// format with no matching editor throws.
    /// </summary>
    private INewsContentViewModel<LocalizedContentViewModel> FindContentViewModel(INewsContent<LocalizedContent> content)
    {
        var contentFormat = content.ContentFormat;
        var result = ContentViewModels
            .FirstOrDefault(contentViewModel => contentViewModel.NewsContentFormat == contentFormat);
        if (result is null)
        {
            throw new TorsatraException($"Cant find viewModel for content format: {contentFormat}");
        }
        return result;
    }

    private void SetNews(NewsData newsData)
    {
        news = newsData.News;
        Name = news.Name;
        Priority = news.Priority;
        // Setting the category rebuilds ContentViewModels, which the FindContentViewModel call
        // below depends on.
        SelectedCategory = news.Category;
        // A record with no faces is shown with all faces selected.
        if (news.Faces.Any())
        {
            Faces.SelectedKeys = news.Faces;
        }
        else
        {
            Faces.SelectAll();
        }

        if (news.UacRuleGuid is not null)
        {
            // Seeds the picker with just the stored rule, so the selection can be shown before the
            // full rule list is loaded.
            UserRuleViewModel.Items = new ObservableCollection<AccessRuleItemViewModel> { new(news.UacRuleGuid, news.UacRuleName, false) };
            UserRuleViewModel.SelectedKey = news.UacRuleGuid;
        }

        var schedule = news.Schedule;
        PublishDate = schedule.PublishDate;
        TimeZoneViewModel.SelectedTimeZoneId = schedule.TimeZone.Id;
        var showOnDays = schedule.ShowOnDays;
        if (showOnDays is not null)
        {
            ShowOn = true;
            var showWeekDays = showOnDays.WeekDays.DaysOfWeek;
            // An empty stored day list is shown as every day, matching OnSelectedWeekDays.
            if (showWeekDays.Any())
            {
                SelectedWeekDays = showWeekDays;
            }
            else
            {
                SelectAllWeekDays();
            }
            FromTime = showOnDays.FromTime;
            ToTime = showOnDays.ToTime;
        }

        if (schedule.ArchiveDate is not null)
        {
            ArchiveOn = true;
            ArchiveDate = schedule.ArchiveDate.Value;
        }
        // The editor for the stored format becomes selected, and then gets its link data before
        // the content itself.
        SelectedContentViewModel = FindContentViewModel(news.Content);
        SelectedContentViewModel.SetData(newsData.InternalLinksData);
        SelectedContentViewModel.SetContent(news.Content);
    }

    protected override async Task Save()
    {
        // Example: Edit sends the loaded Id, which updates the record. Clone and Create send null.
        var newsId = operationType is OperationType.Edit ? news.Id : null;
        var content = SelectedContentViewModel.GetContent();
        // When archiving is off, the schedule gets no archive date, whatever the date picker
        // shows.
        var archiveDate = ArchiveOn ? ArchiveDate : (LocalDateTime?)null;
        var schedule = new NewsSchedule(PublishDate, archiveDate, TimeZoneViewModel.SelectedTimeZoneItem.TimeZone)
        {
            ShowOnDays = ShowOn ? new NewsShowOnDays(new WeekDays(SelectedWeekDays), FromTime, ToTime) : null,
        };
        var n = new News(Name, SelectedCategory, Faces.SelectedKeys, schedule, content, Priority, newsId)
        {
            UacRuleGuid = AccessRulesVisible ? UserRuleViewModel.SelectedKey : null
        };
        var result = await newsService.SaveNews(n);
        OnSave(result);
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // Reports an error only when archiving is on and the archive date is strictly earlier.
        // Example: publish 10:00 and archive 09:00 fails, while equal times pass.
        if (propertyName == nameof(ArchiveDate) && ArchiveOn && ArchiveDate < PublishDate)
        {
            yield return new ValidationError("Archive Date must be greater than Publish Date", false);
        }
    }
}
}
