/*
 * Holds two in-memory streams, one for the timeline's category layout and one for its view layout;
 * both start empty and the same instances are returned on every read.
 */
using System;
using System.IO;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline
{
    [Serializable]
    internal class TimelineStoreLayout : IStoreLayout
    {
        private readonly MemoryStream categoryStream;
        private readonly MemoryStream viewStream;

        public TimelineStoreLayout()
        {
            categoryStream = new MemoryStream();
            viewStream = new MemoryStream();
        }

        public MemoryStream CategoryStream => categoryStream;

        public MemoryStream ViewStream => viewStream;
    }
}
