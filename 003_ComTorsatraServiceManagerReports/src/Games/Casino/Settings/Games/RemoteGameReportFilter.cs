/*
 * Holds the game name typed into the filter panel and turns it into the server's remote games list
 * filter. GetTransport sets the name first and then lets the base InitFilter add the common filter
 * fields. The SerializationInfo constructor lets a saved filter be restored.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// The remote games list's filter: by game name.
    /// </summary>
    [ClassVersion("1.0")]
    [Serializable]
    internal class RemoteGameReportFilter : BLReportBaseFilter
    {
        private string gameName;

        protected RemoteGameReportFilter()
        {
        }

        protected RemoteGameReportFilter(IServer server)
            : base(server)
        {
        }

        protected RemoteGameReportFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        public override object GetTransport()
        {
            // The name is passed as typed, and a null name is sent as null.
            var result = new TRemoteGamesListFilter { gameName = gameName };
            InitFilter(result);
            return result;
        }

        [FilterCategory]
        [DisplayText("Game name")]
        [EditMaskString(EditMaskKeys.FullText)]
        public string GameName
        {
            get => gameName;
            set => gameName = value;
        }

        public override string ToString()
        {
            return "Remote Games Filter";
        }

        public override string[] GetOrderProperties()
        {
            // Only GameName is listed, so it is the only filter field placed in a set order.
            return new[] { "GameName" };
        }
    }
}
