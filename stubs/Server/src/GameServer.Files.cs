// Stands in for the operator's game server: its file storage, from which the client downloads a kept
// file at the server URL's storage/{clientFileId}.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        /// <summary>
        /// The folder served over HTTP at the server URL (stubs/Updates for the start): a kept file's
        /// bytes are written to its storage/ folder under the file's id. Unset, files get their ids but
        /// are written nowhere.
        /// </summary>
        public string FilesFolder { get; set; }

        /// <summary>
        /// Keeps the files a client sends in a transport, at any depth: a new file (bytes, no id) gets
        /// an id and its bytes are written to FilesFolder; a stored one is sent by its id alone. Each
        /// is fetched by its id (clientFileId); the bytes stay in the transport too.
        /// </summary>
        private void KeepFiles(object transport)
        {
            if (transport is TFileStorageItem file)
            {
                if (file.guid == null && file.bytes != null)
                {
                    file.guid = new TGuid { value = Guid.NewGuid().ToString() };
                    if (FilesFolder != null)
                    {
                        Directory.CreateDirectory(Path.Combine(FilesFolder, "storage"));
                        File.WriteAllBytes(Path.Combine(FilesFolder, "storage", file.guid.value), file.bytes);
                    }
                }

                file.clientFileId = file.guid?.value;
                return;
            }

            foreach (var value in transport.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(field => field.GetValue(transport)))
            {
                foreach (var inner in (value as Array)?.Cast<object>() ?? new[] { value })
                {
                    if (inner is TBaseTransportObject)
                    {
                        KeepFiles(inner);
                    }
                }
            }
        }
    }
}
