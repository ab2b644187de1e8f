/*
 * Stands behind the player's game limits dialog and its server calls. Call loads the limits and
 * opens GameRestrictionsForm with this object and the list; the form then relies on Load, Save,
 * IsReadOnly and PlayerName. Load turns each transport limit into a
 * LimitsOnPokerSessionsGameRestriction or a GameRestriction according to its type name. Save does
 * the reverse through ConvertToTransport and sends the whole list with the player's GUID. A failed
 * load opens no dialog, and a successful save reloads the report context when one was given.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit.GameRestrictions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using BizLogic;
    using CommManagers;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using ReportsBase;
    using TransportLayer;
    using Users.Common;

    /// <summary>
    /// Loads a player's game limits, shows them in the limits dialog (read-only without the
    /// permission), saves the edited ones and reloads the report they were opened from.
    /// </summary>
    internal class GameRestrictionsActionLogic
    {
        private readonly BLPlayer player;
        private readonly IServer server;
        private readonly IReportContext reportContext;

        public GameRestrictionsActionLogic(BLPlayer player, IServer server, IReportContext reportContext, bool isReadOnly)
        {
            this.player = player;
            this.server = server;
            this.reportContext = reportContext;
            IsReadOnly = isReadOnly;
        }

        public bool IsReadOnly { get; }

        public string PlayerName => player.IdentifyName;

        /// <summary>
        /// This is a fire-and-forget entry point: the dialog opens only after the load has
        /// finished, and not at all when Load returns null.
        /// </summary>
        public async void Call()
        {
            var restrictions = await Load();
            if (restrictions != null)
            {
                new GameRestrictionsForm(this, restrictions).Show();
            }
        }

        /// <summary>
        /// The player's limits; null when they could not be loaded.
        /// </summary>
        public async Task<IReadOnlyList<BaseGameRestriction>> Load()
        {
            // The player's GUID is the only argument. A false IsLoaded gives null, which lets
            // callers tell a failed call from an empty list.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PLAYER_GAME_RESTRICTIONS, server, new object[] { player.Guid });
            if (!result.IsLoaded)
            {
                return null;
            }

            // Every returned object must be a TGameRestriction, because Cast throws on any other
            // type.
            return result.Objects.Cast<TGameRestriction>().Select(Create).ToList();
        }

        /// <summary>
        /// Saves the limits; the report is reloaded once they are saved.
        /// </summary>
        public async Task<bool> Save(IEnumerable<BaseGameRestriction> restrictions)
        {
            // The check comes before any server call, so a read-only instance never sends limits.
            if (IsReadOnly)
            {
                throw new InvalidOperationException("The limits are read-only.");
            }

            // The list is sent whole in one call, with each item converted by ConvertToTransport
            // and the GUID prepared for transport.
            var args = new TSetGameRestrictionsArgs { player = player.Guid.PrepareGuid(), restrictions = restrictions.Select(ConvertToTransport).ToArray() };
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_PLAYER_GAME_RESTRICTIONS, server, new object[] { args });
            if (result.IsLoaded)
            {
                // reportContext may be null, in which case a successful save still returns true
                // but reloads nothing.
                reportContext?.ReloadReport();
            }

            return result.IsLoaded;
        }

        private static BaseGameRestriction Create(TGameRestriction transport)
        {
            // transport.type must be the exact name of a GameRestrictionType member. Enum.Parse
            // throws on anything else, and the exception propagates out of Load.
            var type = (GameRestrictionType)Enum.Parse(typeof(GameRestrictionType), transport.type);
            var setOnDate = TLConverterBase.GetDateTime(transport.setOnDate);
            // Only LimitsOnPokerSessions gets the class with cooldown and loss fields; every other
            // type becomes a GameRestriction with a name, chips limit and time limit.
            if (type == GameRestrictionType.LimitsOnPokerSessions)
            {
                return new LimitsOnPokerSessionsGameRestriction(type, setOnDate)
                {
                    Cooldown = transport.cooldown,
                    CooldownPeriod = transport.cooldownPeriod,
                    LossAmount = TLConverter.GetMoneyNullable(transport.lossAmount),
                    LossPeriod = transport.lossPeriod
                };
            }

            return new GameRestriction(setOnDate, type, transport.periodName)
            {
                Name = transport.name,
                ChipsLimit = TLConverter.GetMoneyNullable(transport.chipsLimit),
                TimeLimit = transport.timeLimit
            };
        }

        private static TGameRestriction ConvertToTransport(BaseGameRestriction restriction)
        {
            // Type and set-on date are written for every limit. The type goes out as its enum
            // name, which is the same form that Create parses back.
            var transport = new TGameRestriction { type = restriction.Type.ToString(), setOnDate = restriction.SetOnDate };
            // Type tests choose the extra fields, so a BaseGameRestriction of neither class is
            // sent with only its type and date.
            if (restriction is GameRestriction game)
            {
                transport.name = game.Name;
                transport.periodName = game.PeriodName;
                transport.chipsLimit = TLConverter.PrepareMoney(game.ChipsLimit);
                transport.timeLimit = game.TimeLimit;
            }
            else if (restriction is LimitsOnPokerSessionsGameRestriction poker)
            {
                transport.cooldown = poker.Cooldown;
                transport.cooldownPeriod = poker.CooldownPeriod;
                transport.lossAmount = TLConverter.PrepareMoney(poker.LossAmount);
                transport.lossPeriod = poker.LossPeriod;
            }

            return transport;
        }
    }
}
