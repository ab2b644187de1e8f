/*
 * Server calls for news. Each method sends one method id with its arguments through
 * SimplifiedServiceCall.AsyncCallTask. Each also names the type the reply is read as: list items
 * for archive, delete, publish and save, and the transport converter for a single fetch. Lists of
 * ids are converted to a GUID array before they are sent. The tasks are returned as they are, and
 * callers decide whether to await them and check IsLoaded.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.NewsMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class NewsRepository : BaseRepository
    {
        public NewsRepository(IServer server) : base(server)
        {
        }

        public Task<AsyncCallEventArgs> ArchiveNews(IReadOnlyCollection<BLBaseGUID> newsIds)
        {
            // The id collection is copied to a list so PrepareGUIDArray can build the array sent
            // as the single argument.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.ARCHIVE_NEWS, server,
                new object[] { TLConverter.PrepareGUIDArray(newsIds.ToList()) }, typeof(BLNewsListItem));
        }

        public Task<AsyncCallEventArgs> DeleteNews(IReadOnlyCollection<BLBaseGUID> newsIds)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.DELETE_NEWS, server,
                new object[] { TLConverter.PrepareGUIDArray(newsIds.ToList()) }, typeof(BLNewsListItem));
        }

        public Task<AsyncCallEventArgs> PublishNews(BLPublishNewsArgs args)
        {
            // The publish arguments convert themselves into the transport payload.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.PUBLISH_NEWS, server,
                args.CreateTransport(), typeof(BLNewsListItem));
        }

        /// <summary>
        /// IsLoaded is checked before the first object is taken; an empty result is returned when
        /// IsLoaded is false.
        /// </summary>
        public async Task<CallResult<News>> GeNews(BLBaseGUID newsId)
        {
            // The reply is read as the transport converter, whose News property holds the decoded
            // record.
            var asyncCallEventArgs = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_NEWS, server,
                newsId, typeof(Transport.NewsTransportConverter));
            return asyncCallEventArgs.IsLoaded
                ? new CallResult<News>(asyncCallEventArgs.Objects.Cast<Transport.NewsTransportConverter>().First().News)
                : CallResult<News>.Empty;
        }

        public Task<AsyncCallEventArgs> SaveNews(News news)
        {
            // The record is converted to transport with the known content formats and
            // internal-link types, so its content and links can be encoded.
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_NEWS, server,
                NewsTransportConverter.ConvertToTransport(news, Constants.ContentFormats,
                    Constants.MessageInternalLinkTypes), typeof(BLNewsListItem));
        }
    }
}
