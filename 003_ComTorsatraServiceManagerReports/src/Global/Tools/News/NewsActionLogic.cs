/*
 * Builds and opens the news editor for one server. The constructor gathers per-server data: cached
 * session data, lookup dictionaries, and the services the view model needs. It also creates one
 * Messenger that the internal-link and content view-model factories share. Create, Edit and Clone
 * each go through Show. Show builds a view model, initialises it with a NewsBean of server
 * lookups, and opens the window. Only after that is the requested operation started on the
 * returned view model. Each instance yields a new view model and window on every call, but all of
 * them share the services created in the constructor.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Constants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using System.Linq;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class NewsActionLogic
    {
        private readonly IServer server;
        private readonly BLSessionData sessionData;
        private readonly ServerDictionaries serverDictionaries;
        private readonly NewsService newsService;
        private readonly PlayerAccessRuleService playerAccessRuleService;
        private readonly PlayerAccessRuleNavigationService accessRuleNavigationService;
        private readonly NewsContentViewModelFactory newsContentViewModelFactory;

        public NewsActionLogic(IServer server)
        {
            this.server = server;
            // Session data comes from a per-server cache, and the news types, faces, languages,
            // time zones and constants below are all read from it.
            this.sessionData = SessionDataCache.Instance[this.server];
            this.serverDictionaries = AllDictionaries.Instance.GetDictionaries(this.server);
            // The news service combines news storage with the internal-links data service, so
            // content links can be resolved against this server.
            this.newsService = new NewsService
            (
                new NewsRepository(this.server),
                new InternalLinksDataService(this.server)
            );
            this.playerAccessRuleService = new PlayerAccessRuleService(this.server);
            // Rule navigation is limited to the news players-filter access area.
            this.accessRuleNavigationService = new PlayerAccessRuleNavigationService(this.server,
                new[] {sessionData.Constants.UserAccessAreas.NewsPlayersFilter}, null);
            // One messenger instance is handed to both factories below so their view models can
            // exchange messages.
            var messenger = new Messenger();
            var internalLinkViewModelFactory = new InternalLinkViewModelFactory(this.server, messenger);
            this.newsContentViewModelFactory =
                new NewsContentViewModelFactory(internalLinkViewModelFactory, messenger);
        }

        private NewsViewModel Show()
        {
            // The view model is initialised before the window is created, so the window opens with
            // its lookups already filled in.
            var newsViewModel = CreateViewModel();
            var newsWindow = new NewsWindow(newsViewModel);
            newsWindow.Show();
            return newsViewModel;
        }

        /// <summary>
        /// The editor's view model with the server's lookups, before any window shows it.
        /// </summary>
        internal NewsViewModel CreateViewModel()
        {
            var newsViewModel = new NewsViewModel
            (
                this.newsService,
                this.newsContentViewModelFactory,
                new NewsFacesViewModel(),
                this.playerAccessRuleService,
                this.accessRuleNavigationService,
                this.sessionData.TimeZoneIds
            );
            // The bean carries all the lookups the editor needs, taken from this server's session
            // data and dictionaries.
            var bean = CreateNewsBean();
            newsViewModel.Init(bean);
            return newsViewModel;
        }

        public void Create()
        {
            // Show returns the view model whose window is already open; the operation runs on that
            // view model.
            Show().Create();
        }

        public void Edit(BLBaseGUID newsId)
        {
            Show().Edit(newsId);
        }

        public void Clone(BLBaseGUID newsId)
        {
            Show().Clone(newsId);
        }

        private NewsBean CreateNewsBean()
        {
            var newsTypesConfig = this.sessionData.NewsTypesConfig;
            // Holds the names of all news types on the server; only the codes listed in the
            // session's news-types config are kept below.
            var allNewsTypes = this.serverDictionaries.GetDictionary("DYID_NEWS_TYPE");
            // Each configured code becomes a key mapped to its name in the news-type dictionary.
            // If the config lists the same code twice, ToDictionary throws.
            var newsTypes = newsTypesConfig.NewsTypes
                .Select(newType => newType.Code)
                .ToDictionary(newsTypeId => newsTypeId, newsTypeId => allNewsTypes[newsTypeId]);
            return new NewsBean
            {
                ServerUrl = server.Url,
                NewsTypes = newsTypes,
                FacesByDomains = this.sessionData.FaceConfig.GroupedFacesCollection,
                NewsTypesConfig = newsTypesConfig,
                WeekDayNames = DateTimeConstants.WeekDayNames,
                NewsTextParameters = this.sessionData.NewsParameters,
                Languages = this.sessionData.Languages,
                DefaultLanguageCode = this.sessionData.Options.DefaultLanguageCode,
            };
        }
    }
}
