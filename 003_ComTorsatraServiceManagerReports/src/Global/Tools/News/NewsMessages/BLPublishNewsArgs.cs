/*
 * Carries the arguments for a publish-news request: the selected news ids and, only when
 * archiving, an archive date with its time zone. It turns them into the TPublishNewsArgs transport
 * sent to the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using JetBrains.Annotations;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.NewsMessages
{
    internal class BLPublishNewsArgs : ITransportable<TPublishNewsArgs>
    {
        private readonly IReadOnlyList<BLBaseGUID> newsIds;
        private readonly LocalDateTime? archiveDate;
        private readonly DateTimeZone timeZone;

        public BLPublishNewsArgs([NotNull] IReadOnlyList<BLBaseGUID> newsIds, bool isArchive, LocalDateTime? archiveDate, DateTimeZone timeZone)
        {
            this.newsIds = newsIds ?? throw new ArgumentNullException(nameof(newsIds));
            // Archive date and time zone are required and stored only when archiving. Otherwise
            // both fields stay null even if values were passed, so the transport below omits them.
            if (isArchive)
            {
                this.archiveDate = archiveDate ?? throw new ArgumentNullException(nameof(archiveDate));
                this.timeZone = timeZone ?? throw new ArgumentNullException(nameof(timeZone));
            }
        }

        public TPublishNewsArgs CreateTransport()
        {
            // The null-conditional conversions turn the unset archive fields into null transport
            // fields. The id list is converted through a fresh List made by ToList.
            var result = new TPublishNewsArgs
            {
                newsGuids = TLConverter.PrepareGUIDArray(newsIds.ToList()),
                archiveDate = archiveDate?.ConvertToTransport(),
                archiveDateTimezone = timeZone?.ConvertToTransport()
            };
            return result;
        }
    }
}
