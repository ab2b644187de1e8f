/*
 * Converts file items between the transport form and FileStorageItem. Create downloads the file's
 * bytes from the server and keeps the id and name even when the download fails. ConvertToTransport
 * sends either a reference or new content, depending on whether the item has an Id.
 */
using System;
using System.Net;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport
{
    public static class FileStorageItemTransportConverter
    {
        public static FileStorageItem Create(this TFileStorageItem transport, IServer server)
        {
            if (transport == null)
            {
                // A null transport gives an empty item instead of null, so callers need no null
                // check.
                return new FileStorageItem(null);
            }

            var id = transport.guid.GetBaseGUID();
            var fileName = transport.fileName;

            using WebClient client = new WebClient { BaseAddress = server.Url };
                
            try
            {
                // The content is fetched from "storage/" plus clientFileId, relative to the server
                // Url.
                byte[] data = client.DownloadData("storage/" + transport.clientFileId);

                return new FileStorageItem(id, fileName, data);
            }
            catch (Exception e)
            {
                // The error is reported and not rethrown, so the method goes on to return the item
                // with null Bytes.
                MessageHelper.ProcessError(e);
            }

            return new FileStorageItem(id, fileName, null);
        }

        public static TFileStorageItem ConvertToTransport(this FileStorageItem item)
        {
            // An item with an Id is sent by guid and name only, and its Bytes are omitted.
            if (item.Id != null)
            {
                var result = new TFileStorageItem
                {
                    guid = item.Id.PrepareGuid(),
                    fileName = item.Name
                };

                return result;
            }

            // An item with no Id is new, so its name and bytes are sent instead of a guid.
            return new TFileStorageItem
            {
                fileName = item.Name,
                bytes = item.Bytes
            };
        }
    }
}
