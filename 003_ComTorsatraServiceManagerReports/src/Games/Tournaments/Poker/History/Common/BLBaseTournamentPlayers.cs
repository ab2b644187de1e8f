/*
 * Wraps one tournament player record received from the server as a read-only row for the
 * tournament players report. The constructor converts each transport field once, through
 * TLConverter, the server dictionaries and the string helpers, into get-only properties whose
 * attributes set their caption, category, visibility and feature key. After that, UpdateProperties
 * refreshes only the status text and status enum. The ban and context interfaces are served from
 * the same values: player GUID, nickname, ban info, entry and server. BLPlaceRange shows a
 * placeholder in place of an unset finishing place.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.NickName.Attributes;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Ban;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.BanList;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    internal abstract class BLBaseTournamentPlayers : BLReportBase, INewContextObject, IDataForBunUnbanAction
    {
        protected BLBaseTournamentPlayers()
        {
        }

        /// <summary>
        /// The transport user is converted twice: GetUser feeds the nickname, login link, short ID
        /// and login, and GetPlayer supplies the Player used by bonus actions. The link's flag is
        /// true only when the user type equals the Player type.
        /// </summary>
        protected BLBaseTournamentPlayers(TTournamentPlayer obj, IServer server) : base(obj, server)
        {
            Name = obj.tournamentCaption;
            Face = obj.playerFace;

            var user = TLConverter.GetUser(obj.user, server);
            Nickname = user.NickName;

            var baseUserTypes = Constants.UserTypes;

            Login = new UserExplorerLink(user, user.UserType.Equals(baseUserTypes.Player));
            Player = TLConverter.GetPlayer(obj.user, server);
            ShortId = user.ShortId;

            // With no place in the transport, Place stays null and HasPlace stays false.
            if (obj.place != null)
            {
                Place = new BLPlaceRange(obj.place);

                // A single-value range counts as set only when it is above zero. For example, 0..0
                // gives false, 3..3 gives true, and 0..2 gives true because From differs from To.
                HasPlace = Place.From != Place.To || Place.From > 0;
            }

            BuyIn = StringUtils.ReplaceEndsOfLines(obj.buyIn);

            Comppoints = TLConverter.GetMoney(obj.compPoints, false);

            ContextId = TLConverter.GetGUID(server, obj.tournamentId);

            // The converted captcha is used twice: its presence sets HasCaptcha, and the value
            // itself is passed into NicknameValue below.
            var captcha = TLConverter.GetCaptcha(obj.captcha);
            HasCaptcha = captcha != null;

            LoginDeviceId = StringUtils.GetMultiLineString(obj.loginDeviceIds);
            Clients = DictionaryUtils.GetMultiLineString("DYID_SESSION_CLIENT", server, obj.clients);
            OperatingSystems = DictionaryUtils.GetMultiLineString("DYID_OPERATING_SYSTEM_TYPE", server, obj.operatingSystems);
            IpAddresses = StringUtils.GetMultiLineString(obj.ipAddresses);

            StartingStack = TLConverter.GetDecimal(obj.startingStack);
            FinishingStack = TLConverter.GetDecimal(obj.finishingStack);

            TournamentStatus = new TournamentStatusEnumConverter(Constants.TournamentStatuses)
                .CreateEnum(obj.tournamentStatus.GetBaseGUID());
            Entry = obj.entry;

            Details = new BLTextSources(obj.details, server);

            // One status GUID feeds both the dictionary caption and the enum, so the two always
            // describe the same status. UpdateProperties repeats this same pair of steps.
            var status = obj.status.GetBaseGUID();
            Status = GetStatus(status);
            StatusType = new TournamentPlayerStatusEnumConverter(Constants.TournamentPlayerStatus).CreateEnum(status);

            // The game counts as started in every tournament status except Announced and
            // Registering.
            IsStarted = TournamentStatus != TournamentStatus.Announced && !(TournamentStatus == TournamentStatus.Registering);
            // The session counts as closed only in the Completed status and the three cancel
            // statuses, CanceledAfter, CanceledBeforeStart and Cancelling. Running or registering
            // tournaments leave it false.
            IsSessionClosed = TournamentStatus == TournamentStatus.Completed || TournamentStatus == TournamentStatus.CanceledAfter || TournamentStatus == TournamentStatus.CanceledBeforeStart || TournamentStatus == TournamentStatus.Cancelling;
            
            PlayerLogin = UserHelper.GetLogin(user);
            PlayerId = user.Guid.GetBase();

            // BanInfo is null when the server sent no ban data. It is built before NicknameValue
            // because that value takes it as an argument.
            BanInfo = obj.banInfo != null ? new BLBanInfo(obj.banInfo) : null;

            var thirdPartySoft = obj.thirdPartySoft.GetGUIDsList();
            NicknameValue = new NicknamePlayerAttributesValue(Nickname, BanInfo, captcha, thirdPartySoft, false, false, Entry, obj.hud);

            Prize = TLConverter.GetMoney(obj.prize, Constants.WalletPocket, false);

            LrProtection = obj.lrProtection;
            PrizeType = obj.prizeType;

            BountyJackpotWin = new BountyJackpotWin(TLConverter.GetMoney(obj.bountyJpWinAmount, Constants.WalletPocket, false),
                obj.bountyJpWinCount);

            Statistics = SessionStatisticsListExtensions.Create(obj.statisticsList, server);
        }

        /// <summary>
        /// Resolves the display caption for a player status GUID from the
        /// DYID_TOURNAMENT_PLAYER_STATUS server dictionary.
        /// </summary>
        private string GetStatus(BLBaseGUID statusId)
        {
            return ServerDictionaries.GetDictionary("DYID_TOURNAMENT_PLAYER_STATUS")[statusId];
        }

        [CommonCategory]
        [DisplayText("Buy-in")]
        [DefaultHidden]
        [MemoString]
        public string BuyIn { get; }

        [CommonCategory]
        [DisplayText("Comp points")]
        [Feature(FeatureKeys.COMP_POINTS)]
        public Money Comppoints { get; }

        [CommonCategory]
        [DisplayText("Face")]
        public string Face { get; }

        [CommonCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        public ShortId ShortId { get; }

        [CommonCategory]
        [DisplayText("Player")]
        [ShowLinkButton]
        public UserExplorerLink Login { get; }

        [CommonCategory]
        [DisplayText("Nickname")]
        public NicknamePlayerAttributesValue NicknameValue { get; }

        [CommonCategory]
        [DisplayText("Place")]
        public BLPlaceRange Place { get; }

        [CommonCategory]
        [DisplayText("Prize")]
        [EditMaskString(EditMaskKeys.MONEY)]
        public Money Prize { get; }

        [CommonCategory]
        [DisplayText("Prize type")]
        public string PrizeType { get; }

        [CommonCategory]
        [DisplayText("BJP win")]
        [DescriptionText("Bounty jackpot win")]
        [Feature(FeatureKeys.BOUNTY_JACKPOT)]
        public BountyJackpotWin BountyJackpotWin { get; }

        [CommonCategory]
        [DisplayText("Starting stack")]
        [EditMaskString(EditMaskKeys.MONEY)]
        public decimal StartingStack { get; }

        [CommonCategory]
        [DisplayText("Finishing stack")]
        [EditMaskString(EditMaskKeys.MONEY)]
        public decimal FinishingStack { get; }

        [CommonCategory]
        [DisplayText("IP addresses")]
        [MemoString]
        public string IpAddresses { get; }

        [CommonCategory]
        [DisplayText("Device ID")]
        public string LoginDeviceId { get; }

        [CommonCategory]
        [DisplayText("Clients")]
        [MemoString]
        public string Clients { get; }

        [CommonCategory]
        [DisplayText("OS")]
        [MemoString]
        public string OperatingSystems { get; }

        [CommonCategory]
        [DisplayText("Details")]
        public BLTextSources Details { get; }

        /// <summary>
        /// The setter is private so that UpdateProperties can replace the caption after
        /// construction. Every other row value is fixed once constructed.
        /// </summary>
        [CommonCategory]
        [DisplayText("Status")]
        public string Status { get; private set; }


        [CommonCategory]
        [DisplayText("Statistics")]
        public SessionStatisticsList Statistics { get; }

        protected string Name { get; }

        public BLGUID ContextId { get; }

        public TournamentStatus TournamentStatus { get; }

        public bool LrProtection { get; }

        public bool HasPlace { get; }
        public bool HasCaptcha { get; }

        public override string DefaultExplorer => "Login";

        public BLBaseGUID PlayerId { get; }
        public string Nickname { get; }
        public int Entry { get; }
        /// <summary>
        /// EntityId and EnvironmentName expose the row's own Guid and the tournament caption to the
        /// interfaces this class implements.
        /// </summary>
        public BLBaseGUID EntityId => Guid;
        public bool IsStarted { get; }
        public bool IsSessionClosed { get; }
        public string EnvironmentName => Name;
        public string PlayerLogin { get; }

        public BLBanInfo BanInfo { get; }

        /// <summary>
        /// Explicit implementation, so the base Server is reachable through IDataForBunUnbanAction
        /// but not as a new public member.
        /// </summary>
        IServer IDataForBunUnbanAction.Server => Server;

        public TournamentPlayerStatus StatusType { get; private set; }

        public BLPlayer Player { get; }

        public override string GetCaption()
        {
            return "Players";
        }

        /// <summary>
        /// Only a TTournamentPlayer triggers a refresh; any other transport type leaves the row
        /// unchanged. Only Status and StatusType are rewritten, and place, prize, stacks and every
        /// other value keep their constructor results.
        /// </summary>
        public override void UpdateProperties(TIdentifiableTransportObject baseObj)
        {
            if (baseObj is TTournamentPlayer obj)
            {
                var status = obj.status.GetBaseGUID();
                StatusType = new TournamentPlayerStatusEnumConverter(Constants.TournamentPlayerStatus).CreateEnum(status);
                Status = GetStatus(status);
            }
        }
    }

    public class BLPlaceRange : BLIntRange
    {
        private const string NOT_SET_PLACE = "	-";

        public BLPlaceRange(TIntRange objPlace) : base(objPlace)
        {
        }

        /// <summary>
        /// Shows NOT_SET_PLACE when the range is a single value below 1, such as 0..0. Ranges like
        /// 2..2 or 0..3 fall through to the base range text.
        /// </summary>
        public override string ToString()
        {
            return From == To && From < 1 ? NOT_SET_PLACE : base.ToString();
        }
    }
}
