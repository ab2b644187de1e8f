using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A file kept in the server's storage: a stored one by its guid and the id the client fetches
    /// it by (storage/{clientFileId}), a new one with its bytes.
    /// </summary>
    [Serializable]
    public class TFileStorageItem : TBaseTransportObject
    {
        public TGuid guid;

        public string clientFileId;

        public string fileName;

        public byte[] bytes;
    }
}
