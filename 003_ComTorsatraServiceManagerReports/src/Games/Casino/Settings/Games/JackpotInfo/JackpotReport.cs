 
/*
 * Row of the jackpot list report built from a TJackpotListItem. The constructor fills the mutable
 * current amount and status through SetProperties, then derives the fixed fields: currency code
 * from the money type, jackpot type enum and display name from the session constants and type
 * dictionary, the face, and the nullable period totals. UpdateProperties later refreshes only the
 * current amount and status; every other column keeps its construction value. GetOrderProperties
 * fixes the column order.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;
 
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    [ClassVersion("1.18")]
    internal class JackpotReport : BLReportBase
    {
        protected JackpotReport()
        {
        }

        protected JackpotReport(TJackpotListItem transport, IServer server)
            : base(transport, server)
        {
            // Fills the two mutable columns the same way UpdateProperties does later.
            SetProperties(transport); 
            this.Name = transport.name;
            var currencyId = TLConverterBase.GetBaseGUID(transport.moneyType);


            var ctx = new SessionContext(server);
            CurrencyCode = ctx.SessionData.GetWalletCurrencyCode(currencyId);

            // The converter maps the raw type id to the JackpotType enum using the session's
            // jackpot type ids. The same converter rekeys the type dictionary by enum so the name
            // can be looked up.
            var idConverter = new JackpotTypeEnumConverter(ctx.Constants.JackpotTypeIds);
            this.JackpotType = idConverter.CreateEnum(transport.jackpotType);
            var names = idConverter.ConvertDictionary(ctx.Dictionaries.GetDictionary("DYID_JACKPOT_TYPE"));
            // The display name is the dictionary entry for this jackpot's enum value.
            this.JackpotTypeName = names[JackpotType];
            // A null or empty face shows as "General"; other values go through PrepareString.
            this.Face = string.IsNullOrEmpty(transport.face) ? "General" : TLConverter.PrepareString(transport.face);

            // These totals use the nullable converter and nullable properties, unlike
            // CurrentAmount, so a row can leave them without a value.
            this.JackpotAdjustments = TLConverter.GetMoneyNullable(transport.adjustments);
            this.JackpotFees = TLConverter.GetMoneyNullable(transport.fees);
            this.HouseRevenue = TLConverter.GetMoneyNullable(transport.houseRevenue);
            this.Turnover = TLConverter.GetMoneyNullable(transport.totalTurnover);
            this.Opening = TLConverter.GetMoneyNullable(transport.openingBalance);
            this.Closing = TLConverter.GetMoneyNullable(transport.closingBalance); 
            this.Winnings = TLConverter.GetMoneyNullable(transport.winnings);

        }

        [CommonCategory]
        [DisplayText("Jackpot type")]
        public string JackpotTypeName { get; }

        [CommonCategory]
        [DisplayText("Jackpot name")]
        public string Name { get; }

        [CommonCategory]
        [DisplayText("Current jackpot amount")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money CurrentAmount { get; set; }

        [CommonCategory]
        [DisplayText("Status")]
        public TypesSelector Status { get; set; }

        [CommonCategory]
        [DisplayText("Currency")]
        [RowCurrencyColumn]
        public string CurrencyCode { get; }

        [CommonCategory]
        [DisplayText("Face")]
        public string Face { get; }

        [CommonCategory]
        [DisplayText("Opening")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? Opening { get; }

        [CommonCategory]
        [DisplayText("Jackpot adjustments")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? JackpotAdjustments { get; }

        [CommonCategory]
        [DisplayText("Jackpot fees")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? JackpotFees { get; }

        [CommonCategory]
        [DisplayText("Winnings ")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? Winnings { get; }

        [CommonCategory]
        [DisplayText("House revenue")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? HouseRevenue { get; }

        [CommonCategory]
        [DisplayText("Turnover ")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? Turnover { get; }

        [CommonCategory]
        [DisplayText("Closing ")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? Closing { get; }

        /// <summary>
        /// Not a display column; the actions read it to decide which editors and states apply.
        /// </summary>
        public JackpotType JackpotType { get; }
        public override string GetCaption()
        {
            return "Jackpot";
        }

        /// <summary>
        /// Only TJackpotListItem updates are applied; any other transport type is ignored.
        /// </summary>
        public override void UpdateProperties(TIdentifiableTransportObject baseObj)
        {
            switch (baseObj)
            {
                case TJackpotListItem transport:
                    SetProperties(transport);
                    break;
            } 
        }

        private void SetProperties(TJackpotListItem transport )
        {
            // Uses GetMoney rather than the nullable converter, so this column always holds a
            // Money value.
            CurrentAmount = TLConverter.GetMoney(transport.currentAmount, false);
            // The status becomes a selector over DYID_JACKPOT_STATUS; the actions compare its
            // Selected value with the status constants.
            Status = TLConverter.GetTypesSelector("DYID_JACKPOT_STATUS", Server, transport.status);
        }

        /// <summary>
        /// Each name matches a property of this class; the jackpot type name comes first and the
        /// closing balance last.
        /// </summary>
        public override string[] GetOrderProperties()
        {
            return new[] { "JackpotTypeName", "Face", "Name", "Status", "CurrencyCode", "CurrentAmount",
                 "Opening", "JackpotAdjustments", "JackpotFees", "Winnings", "HouseRevenue", "Turnover", "Closing" };
        }
    }
}
