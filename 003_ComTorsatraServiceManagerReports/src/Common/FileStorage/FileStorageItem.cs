/*
 * Holds a stored file's id, name and content. Each constructor leaves the properties it does not
 * take as null.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage
{
    public class FileStorageItem
    {
        public FileStorageItem(BLBaseGUID id, string name, byte[] bytes)
        {
            // Only this constructor requires an id. A null id throws ArgumentNullException.
            Id = id ?? throw new ArgumentNullException(nameof(id));
            Name = name;
            Bytes = bytes;
        }

        public FileStorageItem(byte[] bytes)
        {
            Bytes = bytes;
        }

        public FileStorageItem(string name, byte[] bytes)
        {
            Name = name;
            Bytes = bytes;
        }

        public BLBaseGUID Id { get; }

        public string Name { get; }

        public byte[] Bytes { get; }
    }
}
