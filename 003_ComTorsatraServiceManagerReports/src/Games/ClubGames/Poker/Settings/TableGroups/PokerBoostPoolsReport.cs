using System.Collections.Generic;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Row of the poker table group list: the settings of a table group or a boost pool, with
    /// their name, game, wallet, stakes, seats, tags and whether they are active. The table rows
    /// (<see cref="PokerTableReport"/>) derive from it, so the enable, disable, open and tag
    /// actions take either.
    /// </summary>
    [ClassVersion("1.2")]
    internal class PokerBoostPoolsReport : BLReportBase
    {
        protected PokerBoostPoolsReport(TPokerTableGroupListItem transport, IServer server)
            : base(transport, server)
        {
            var sessionData = SessionDataCache.Instance[server];
            Name = transport.name;
            GameType = transport.gameName;
            var walletId = TLConverter.GetBaseGUID(transport.moneyType);
            Wallet = walletId == null ? null : sessionData.GetWalletType(walletId).Name;
            Stakes = transport.lowStake?.GetDecimal().ToString("0.##") + "/" + transport.highStake?.GetDecimal().ToString("0.##");
            Seats = transport.seats;
            Active = transport.active;
            BoostPoker = transport.boost;
            TagList = transport.tags ?? new string[0];
            Tags = transport.tags == null ? null : string.Join(", ", transport.tags);
        }

        protected PokerBoostPoolsReport()
        {
        }

        [CommonCategory]
        [DisplayText("Name")]
        public string Name { get; }

        [CommonCategory]
        [DisplayText("Game type")]
        public string GameType { get; }

        [CommonCategory]
        [DisplayText("Wallet")]
        public string Wallet { get; }

        [CommonCategory]
        [DisplayText("Stakes")]
        public string Stakes { get; }

        [CommonCategory]
        [DisplayText("Seats")]
        public int Seats { get; }

        [CommonCategory]
        [DisplayText("Active")]
        public bool Active { get; }

        [CommonCategory]
        [DisplayText("Tags")]
        public string Tags { get; }

        /// <summary>
        /// The tags one by one, as the server sent them.
        /// </summary>
        [Browsable(false)]
        public IReadOnlyList<string> TagList { get; }

        /// <summary>
        /// True for a boost pool, false for a table group.
        /// </summary>
        [Browsable(false)]
        public bool BoostPoker { get; }

        public override string GetCaption() => "Poker boost pool";

        public override string[] GetOrderProperties() =>
            new[] { nameof(Name), nameof(GameType), nameof(Wallet), nameof(Stakes), nameof(Seats), nameof(Active), nameof(Tags) };
    }
}
