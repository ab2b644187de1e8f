/*
 * The avatar pack report's filter. It holds a name mask and a multi-choice status selector, and it
 * turns them into the transport filter the server query takes. The report shows every matching
 * pack without paging.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find
{
	/// <summary>
	/// The avatar packs report's filter: a name mask and the statuses.
	/// </summary>
	[Serializable]
	[ClassVersion("1.0")]
	[NoPaging]
	internal class BLAvatarsPacksFilter : BLReportBaseFilter
	{
		protected BLAvatarsPacksFilter()
		{
		}

		protected BLAvatarsPacksFilter(IServer server) : base(server)
		{
		}

		protected BLAvatarsPacksFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
		{
		}

		[FilterCategory]
		[DisplayText("Name")]
		public string Name { get; set; }

		[FilterCategory]
		[DisplayText("Status")]
		[field: DictionarySelector("DYID_AVATARS_PACK_STATUS", true)]
		public ListSelector Status { get; set; }

		public override object GetTransport()
		{
			// Name and statuses are normalised by TLConverter, then InitFilter adds the common
			// fields of the base filter before the object is sent.
			return InitFilter(new TAvatarsPacksFilter { name = TLConverter.PrepareString(Name), status = TLConverter.PrepareGUIDArray(Status) });
		}
	}
}
