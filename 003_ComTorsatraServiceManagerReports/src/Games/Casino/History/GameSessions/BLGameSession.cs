/*
 * Reads one played casino game session from the server's TPlayerGameSession into fixed display
 * values for a report row. Money amounts and percentages go through TLConverter's nullable
 * readers, and ids are shortened to strings. Type ids such as availability, clients and operating
 * systems become names through the server dictionaries. The currency comes from the session cache,
 * looked up by the session's wallet. The attributes give each property its category, column
 * heading and money mask, and Browsable(false) hides GameName and ShowRoundsHistory from the grid.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.GameSessions
{
    /// <summary>
    /// One casino game session: where and when it was played, by whom, and its money.
    /// </summary>
    [Serializable]
    internal abstract class BLGameSession : BLReportBase
    {
        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        protected BLGameSession()
        {
        }

        protected BLGameSession(TPlayerGameSession session, IServer server)
            : base(session, server)
        {
            var sessionData = SessionDataCache.Instance[server];
            // The wallet id is used only to look up the currency code below.
            var walletId = session.wallet.GetBaseGUID();

            // The shortened form of the row's Guid, shown as the session ID.
            GameSessionId = BLHelper.GuidToShortString(Guid);
            StartDate = session.startDate;
            EndDate = session.endDate;
            Face = session.face;
            // Shown by its dictionary name. An id missing from the dictionary, or a missing
            // dictionary, leaves it null.
            AvailabilityTypeName = GetName("DYID_SLOT_MACHINE_AVAILABILITY_TYPE", session.availabilityType.GetBaseGUID());
            GameName = session.gameName;
            // GameName and Game hold the same server value: Game is the visible column and
            // GameName the hidden copy.
            Game = session.gameName;
            CurrencyCode = sessionData.GetWalletCurrencyCode(walletId);
            GameTable = session.gameTable;
            RoomName = session.roomName;
            RoundsCount = session.roundsCount;
            PlayerShortId = session.playerShortId;
            PlayerLogin = session.playerLogin;
            PlayerNickname = session.playerNickname;
            InitialBalance = TLConverter.GetMoneyNullable(session.initialBalance);
            BuyIn = TLConverter.GetMoneyNullable(session.buyIn);
            Bets = TLConverter.GetMoneyNullable(session.bets);
            Payouts = TLConverter.GetMoneyNullable(session.payouts);
            Payout = TLConverter.GetDecimalNullable(session.payout);
            ClosingBalance = TLConverter.GetMoneyNullable(session.closingBalance);
            GainLossAmount = TLConverter.GetMoneyNullable(session.gainLossAmount);
            GainLossPercent = TLConverter.GetDecimalNullable(session.gainLossPercent);
            JackpotFee = TLConverter.GetMoneyNullable(session.jackpotFee);
            Comppoints = TLConverter.GetDecimalNullable(session.comppoints);
            Comment = session.comment;
            // Several addresses are joined into one cell, so two addresses A and B show as "A, B".
            // A missing list stays null rather than empty.
            IpAddresses = session.ipAddresses == null ? null : string.Join(", ", session.ipAddresses);
            // Device ids are shortened the same way as the session id before they are joined.
            LoginDeviceIds = session.loginDeviceIds == null
                ? null
                : string.Join(", ", session.loginDeviceIds.Select(id => BLHelper.GuidToShortString(id.GetBaseGUID())));
            // Ids without a dictionary name are left out, so three client ids with one unknown
            // show two names. A null array gives null, and an empty array gives an empty string.
            Clients = GetNames("DYID_SESSION_CLIENT", session.clients);
            OperatingSystems = GetNames("DYID_OPERATING_SYSTEM_TYPE", session.operatingSystems);
            ShowRoundsHistory = session.showRoundsHistory;
        }

        [CommonCategory]
        [DisplayText("Session ID")]
        public string GameSessionId { get; }

        [CommonCategory]
        [DisplayText("Start date")]
        public DateTime? StartDate { get; }

        [CommonCategory]
        [DisplayText("End date")]
        public DateTime? EndDate { get; }

        [CommonCategory]
        [DisplayText("Face")]
        public string Face { get; }

        [CommonCategory]
        [DisplayText("Availability type")]
        public string AvailabilityTypeName { get; }

        [CommonCategory]
        [DisplayText("Game")]
        public string Game { get; }

        [CommonCategory]
        [DisplayText("Currency")]
        public string CurrencyCode { get; }

        [CommonCategory]
        [DisplayText("Game machine")]
        public string GameTable { get; }

        [CommonCategory]
        [DisplayText("Room name")]
        public string RoomName { get; }

        [CommonCategory]
        [DisplayText("Rounds")]
        public int RoundsCount { get; }

        [CommonCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        public int? PlayerShortId { get; }

        [CommonCategory]
        [DisplayText("Player")]
        public string PlayerLogin { get; }

        [CommonCategory]
        [DisplayText("Nickname")]
        public string PlayerNickname { get; }

        [CommonCategory]
        [DisplayText("Initial balance")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? InitialBalance { get; }

        [CommonCategory]
        [DisplayText("Buy-in")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? BuyIn { get; }

        [CommonCategory]
        [DisplayText("Bets")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? Bets { get; }

        [CommonCategory]
        [DisplayText("Payouts")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? Payouts { get; }

        /// <summary>
        /// Read as a plain decimal, unlike the money amounts, and shown without the money mask.
        /// </summary>
        [CommonCategory]
        [DisplayText("Payout, %")]
        public decimal? Payout { get; }

        [CommonCategory]
        [DisplayText("Closing balance")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? ClosingBalance { get; }

        [CommonCategory]
        [DisplayText("Gain/loss")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? GainLossAmount { get; }

        [CommonCategory]
        [DisplayText("Gain/loss, %")]
        public decimal? GainLossPercent { get; }

        [CommonCategory]
        [DisplayText("Jackpot fee")]
        [EditMaskString(EditMaskKeys.Money)]
        public Money? JackpotFee { get; }

        [CommonCategory]
        [DisplayText("Comppoints")]
        public decimal? Comppoints { get; }

        [CommonCategory]
        [DisplayText("Comment")]
        public string Comment { get; }

        [CommonCategory]
        [DisplayText("IP addresses")]
        public string IpAddresses { get; }

        [CommonCategory]
        [DisplayText("Device IDs")]
        public string LoginDeviceIds { get; }

        [CommonCategory]
        [DisplayText("Clients")]
        public string Clients { get; }

        [CommonCategory]
        [DisplayText("OS")]
        public string OperatingSystems { get; }

        /// <summary>
        /// The game's name, by which its round history is found.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string GameName { get; }

        /// <summary>
        /// Whether the game keeps a round history that can be opened.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ShowRoundsHistory { get; }

        public override string GetCaption()
        {
            return "Game session";
        }

        private string GetName(string dictionaryId, BLBaseGUID id)
        {
            var dictionary = ServerDictionaries.GetDictionary(dictionaryId);
            // Returns a name only when the id, the dictionary and the key all exist; if any is
            // missing, the result is null rather than an exception.
            return id != null && dictionary != null && dictionary.ContainsKey(id) ? dictionary[id] : null;
        }

        private string GetNames(string dictionaryId, TGuid[] ids)
        {
            return ids == null ? null : string.Join(", ", ids.Select(id => GetName(dictionaryId, id.GetBaseGUID())).Where(name => name != null));
        }
    }
}
