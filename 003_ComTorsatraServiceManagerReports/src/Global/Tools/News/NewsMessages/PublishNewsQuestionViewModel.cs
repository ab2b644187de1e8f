/*
 * Backs the publish dialog for a set of selected news items. The base publish view model receives
 * their schedules and the system clock, while the item GUIDs are kept so Save can send them to the
 * repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule.View;
using JetBrains.Annotations;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.NewsMessages
{
    internal class PublishNewsQuestionViewModel : PublishViewModel
    {
        private readonly IReadOnlyList<BLBaseGUID> selectedIds;
        private readonly NewsRepository repository;
        
        public PublishNewsQuestionViewModel(IReadOnlyCollection<BLNewsListItem> newsList, NewsRepository repository) 
            : base(newsList.Select(news => news.Schedule).ToList(), SystemClock.Instance)
        {
            this.repository = repository;
            selectedIds = newsList.Select(news => news.Guid).ToList();
        }

        protected override async Task Save()
        {
            var args = new BLPublishNewsArgs(selectedIds, IsArchive, ArchiveDate, timeZone);
            // OnSave gets the IsLoaded flag of the repository result. Any archive date set while
            // IsArchive is false is dropped by BLPublishNewsArgs.
            OnSave((await repository.PublishNews(args)).IsLoaded);
        }
    }
}
