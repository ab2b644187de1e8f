using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    /// <summary>
    /// What the news editor loads and saves: a record with what its links may lead to, and the
    /// record itself.
    /// </summary>
    internal class NewsService
    {
        private readonly NewsRepository newsRepository;
        private readonly InternalLinksDataService internalLinksDataService;

        public NewsService(NewsRepository newsRepository, InternalLinksDataService internalLinksDataService)
        {
            this.newsRepository = newsRepository;
            this.internalLinksDataService = internalLinksDataService;
        }

        /// <summary>
        /// The record with its link data; Empty when the record did not load.
        /// </summary>
        public async Task<CallResult<NewsData>> GetNewsData(BLBaseGUID newsId)
        {
            var news = await newsRepository.GeNews(newsId);
            if (!news.IsLoaded)
            {
                return CallResult<NewsData>.Empty;
            }

            return new CallResult<NewsData>(new NewsData { News = news.Value, InternalLinksData = await internalLinksDataService.Load() });
        }

        /// <summary>
        /// Whether the server kept the record.
        /// </summary>
        public async Task<bool> SaveNews(News news)
        {
            return (await newsRepository.SaveNews(news)).IsLoaded;
        }
    }
}
