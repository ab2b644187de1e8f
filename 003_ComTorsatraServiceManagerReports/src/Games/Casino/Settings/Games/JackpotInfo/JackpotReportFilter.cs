/*
 * Serializable, paged filter for the jackpot list report. The user edits face, name, currency
 * wallets, jackpot types, statuses and a reporting period through the annotated properties.
 * GetTransport converts each of these into a TJackpotsListFilter and then lets InitFilter add the
 * base filter's values. The attributes on the fields pick the selector or dictionary each field
 * draws its choices from.
 */
using System; 
using System.Collections.Generic; 
using System.Runtime.Serialization;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter; 
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.BizLogic;
 
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    [ClassVersion("1.21")]       
    [Paging]
    [Serializable]
    internal class JackpotReportFilter : BLReportBaseFilter
    {
        /// <summary>
        /// The face selector is tied to the GENERAL feature key.
        /// </summary>
        [FaceSelector(FeatureKeys.GENERAL)]
        private FaceFilter faceNames;
        private string name;
        /// <summary>
        /// Only the ids currently selected here are sent, through GetSelectedIds.
        /// </summary>
        [JackpotCurrencySelector]
        private WalletGroupedMultiSelector wallets;

        /// <summary>
        /// Jackpot types come from SYNTH_JACKPOT_TYPE, while statuses use DYID_JACKPOT_STATUS; both
        /// pass true as the second argument.
        /// </summary>
        [DictionarySelector("SYNTH_JACKPOT_TYPE", true)]
        private ListSelector jackpotType;

        [DictionarySelector("DYID_JACKPOT_STATUS", true)]
        private ListSelector statuses;

        private BLDateTimeRange reportingPeriod;

        protected JackpotReportFilter()
        {
        }

        protected JackpotReportFilter(IServer server)
            : base(server)
        {
            // Only this constructor gives reportingPeriod a default; the other constructors do not
            // set it here.
            reportingPeriod = BLDateTimeRange.CreateDefaultRange();
        }

   

        protected JackpotReportFilter(SerializationInfo si, StreamingContext ctx)
             :    base(si, ctx)
        {  
        }

        public override object GetTransport()
        {
            // GetSelectedIds is called on wallets directly, so wallets must hold a selector before
            // this runs.
            var result =new TJackpotsListFilter
            { 
                name = name,  
                wallets = TLConverter.PrepareGUIDArray(wallets.GetSelectedIds()),
                jackpotTypes = TLConverter.PrepareGUIDArray(jackpotType), 
                statuses = TLConverter.PrepareGUIDArray(statuses),
                faceNames = TLConverter.PrepareNetworkNamesArray(faceNames),
                reportingPeriod = TLConverter.PrepareDateRange(reportingPeriod, false)
            }; 
            
            // Runs after the specific fields are set, so the base filter adds its values to the
            // same transport object.
            InitFilter(result);
            return result; 
        }   

        [FilterCategory]
        [DisplayText("Face")]
        public FaceFilter FaceNames
        {
            get => faceNames;
            set => faceNames = value;
        }

        [FilterCategory]
        [DisplayText("Jackpot name")]
        [EditMaskString(EditMaskKeys.FullText)]
        public string JackpotName
        {
            get => name;
            set => name = value;
        }

        [FilterCategory]
        [DisplayText("Currency")]
        [Feature(FeatureKeys.MULTIPLE_GENERAL_WALLETS)]
        public WalletGroupedMultiSelector Wallets
        {
            get => wallets;
            set => wallets = value;
        }


        [FilterCategory]
        [DisplayText("Status")]
        public ListSelector Statuses {
            get => statuses;
            set => statuses = value;
        }

        [FilterCategory]
        [DisplayText("Jackpot type")]
        public ListSelector JackpotType
        {
            get => jackpotType;
            set => jackpotType = value;
        }
      
        [FilterCategory]
        [DisplayText("Reporting period")]
        public BLDateTimeRange ReportingPeriod
        {
            get => reportingPeriod;


            set => reportingPeriod = value;
        }
       

        public override string ToString()
        {
            return "Jackpot List Filter";
        }

        /// <summary>
        /// Sets the order of the filter fields, starting with the reporting period; the names refer
        /// to the properties, not the fields.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[]
            {
                "ReportingPeriod",
                "FaceNames",
                "JackpotName",
                "JackpotType",
                "Wallets",
                "Statuses"
            };
        }

        
    }
}
