/*
 * Wraps the server calls for jackpots: name lists, loading one jackpot, creating tournament, bad
 * beat and bounty jackpots, saving changes, gold adjustments and usage analysis. Each method
 * builds a request transport, awaits SimplifiedServiceCall or DictionarySimplifiedServiceCall
 * against the server held by BaseRepository, and maps the reply into a CallResult or
 * ListCallResult. A reply that does not load becomes the Empty or EmptyList result rather than an
 * exception. Loading a bounty jackpot first needs the default bounty settings, because the
 * converter builds the jackpot from them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.Transport;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
	public class JackpotRepository : BaseRepository
	{
		public JackpotRepository (IServer server) : base (server)
		{
		}

		/// <summary>
		/// Filters the name list by type, bad beat game type, cash wallet and status. Null
		/// arguments go into the filter unchanged.
		/// </summary>
		public Task<DictionaryServiceResult<BLEntityItem >> GetJackpotNames (BLBaseGUID [] jackpotTypes, BLBaseGUID[] bbjGameTypes, bool? cashWallet, BLBaseGUID[] statuses)
		{
			return GetJackpotNames<BLEntityItem>(jackpotTypes, bbjGameTypes, cashWallet, statuses, null);
		}

		/// <summary>
		/// Looks up one jackpot by id through the same list call, so the caller still receives a
		/// list result.
		/// </summary>
		public Task<DictionaryServiceResult<BLEntityItem>> GetJackpotName (BLBaseGUID id)
		{
			return GetJackpotNames<BLEntityItem>(null, null, null, null, id);
		}

		public Task<DictionaryServiceResult<JackpotItem>> GetJackpotItems (BLBaseGUID [] jackpotTypes)
		{
			return GetJackpotNames<JackpotItem>(jackpotTypes, null, null, null, null);
		}

		/// <summary>
		/// Shared by the three list methods. TItem picks the item type the dictionary reply is read
		/// into, so one server call can yield either plain entities or JackpotItem values.
		/// </summary>
		private Task<DictionaryServiceResult<TItem>> GetJackpotNames<TItem> (BLBaseGUID [] jackpotTypes, BLBaseGUID [] bbjGameTypes, bool? cashWallet, BLBaseGUID [] statuses, BLBaseGUID jackpotId)
		{
			var filter = new BLJackpotNameListFilter
			{
				JackpotTypes = jackpotTypes,
				BBJGameTypes = bbjGameTypes,
				CashWallet = cashWallet,
				Statuses = statuses,
				Id = jackpotId
			};

			return DictionarySimplifiedServiceCall.AsyncCallTask<TItem >(DictionaryServiceMethodIdCM.GET_JACKPOT_NAME_LIST, server, new object[] { filter.CreateTransport () });
		}

		public Task<DictionaryServiceResult<BountyJackpotItem>> GetBountyJackpotItems ()
		{
			return DictionarySimplifiedServiceCall.AsyncCallTask<BountyJackpotItem>(DictionaryServiceMethodIdCM.GET_BOUNTY_JACKPOT_NAME_LIST, server);
		}

		/// <summary>
		/// The caller picks T, and the converter value is cast straight to it, so a T that does not
		/// match the stored jackpot kind throws InvalidCastException. Single throws if the reply
		/// holds no objects or more than one.
		/// </summary>
		public async Task<CallResult<T>> GetJackpot<T>(BLBaseGUID id) where T : Jackpot
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_JACKPOT, server, new object[] { id.GetGuid() },
				typeof(JackpotTransportConverter));

			return result.IsLoaded
				? new CallResult<T>((T) result.Objects.Cast<JackpotTransportConverter>().Single().Value)
				: CallResult<T>.Empty;
		}

		/// <summary>
		/// Makes two server calls in order: the default settings, then the jackpot. If the first
		/// fails to load, the second call is skipped. If either fails, the result is Empty.
		/// </summary>
		public async Task<CallResult<BountyJackpot>> GetBountyJackpot(BLBaseGUID id)
		{
			var defaultSettingsResult = await GetDefaultBountyJackpotSettings();

			if (!defaultSettingsResult.IsLoaded)
			{
				return CallResult<BountyJackpot>.Empty;
			}

			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_JACKPOT, server, new object[] { id.GetGuid() },
				typeof(BountyJackpotTransportConverter));

			if (!result.IsLoaded)
			{
				return CallResult<BountyJackpot>.Empty;
			}

			return new CallResult<BountyJackpot>(result.Objects.Cast<BountyJackpotTransportConverter>().Single().Create(defaultSettingsResult.Value));
		}

		public Task<AsyncCallEventArgs> SetGoldJackpotAdjustment (BLGoldJackpotAdjustmentArgs args)
		{
			return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_GOLD_JACKPOT_ADJUSTMENT, server, new object[] { args.CreateTransport() }, typeof(JackpotReport));
		}

		public async Task<CallResult<JackpotName>> CreateTournamentJackpot(TournamentJackpot jackpot)
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.CREATE_TOURNAMENT_JACKPOT, server, new object[] { TournamentJackpotTransportConverter.ConvertToTransport(jackpot, server) }, typeof(JackpotReport));

			return CreateJackpotName(result);
		}

		/// <summary>
		/// Shared by the three create methods. It expects exactly one changed JackpotReport in the
		/// reply, since Single throws otherwise, and takes that report's guid, name and current
		/// amount.
		/// </summary>
		private static CallResult<JackpotName> CreateJackpotName(AsyncCallEventArgs result)
		{
			if (!result.IsLoaded)
			{
				return CallResult<JackpotName>.Empty;
			}

			var transport = result.ChangedObjects.Cast<JackpotReport>().Single();

			return new CallResult<JackpotName>(new JackpotName(transport.Guid, transport.Name, transport.CurrentAmount.Value));
		}

		public async Task<CallResult<JackpotName>> CreateBadBeatJackpot(BadBeatJackpot jackpot)
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.CREATE_BAD_BEAT_JACKPOT, server, new object[] { BadBeatJackpotTransportConverter.ConvertToTransport(jackpot, server) }, typeof(JackpotReport));

			return CreateJackpotName(result);
		}

		/// <summary>
		/// Each converter in the reply gives one config. An unloaded reply gives EmptyList.
		/// </summary>
		public async Task<ListCallResult<BadBeatMinCombinationConfig>> GetBadBeatMinCombinationsConfig()
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_BAD_BEAT_MIN_COMBINATION_CONFIGS, server, typeof(BadBeatConfigTransportConverter));

			return result.IsLoaded
				? new ListCallResult<BadBeatMinCombinationConfig>(result.Objects.Cast<BadBeatConfigTransportConverter>().Select(converter => converter.Value).ToList())
				: ListCallResult<BadBeatMinCombinationConfig>.EmptyList;
		}

		public async Task<CallResult<JackpotName>> CreateBountyJackpot(BountyJackpot jackpot)
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.CREATE_BOUNTY_JACKPOT, server, new object[] { TransportConverter.ConvertToTransport(jackpot, server) }, typeof(JackpotReport));

			return CreateJackpotName(result);
		}

		public async Task<CallResult<DefaultBountyJackpotSettings>> GetDefaultBountyJackpotSettings()
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_DEFAULT_BOUNTY_JACKPOT_SETTINGS, server, typeof(DefaultSettingsTransportConverter));

			return result.IsLoaded
				? new CallResult<DefaultBountyJackpotSettings>(result.Objects.Cast<DefaultSettingsTransportConverter>().Single().Value)
				: CallResult<DefaultBountyJackpotSettings>.Empty;
		}

		/// <summary>
		/// Sends the whole jackpot with an optional comment. Unlike the create methods, it reads
		/// the reply as a ChangedPropertyContainer whose Data must be a TJackpotListItem; any other
		/// data gives Empty.
		/// </summary>
		public async Task<CallResult<JackpotName>> SetJackpot(Jackpot jackpot, string comment = null)
		{
			var args = new BLSetJackpotArgs(JackpotTransportConverter.ConvertToTransport(jackpot, server), comment);

			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_JACKPOT, server, new object[] { args.CreateTransport() }, typeof(JackpotReport));

			if (!result.IsLoaded)
			{
				return CallResult<JackpotName>.Empty;
			}

			var transport = result.ChangedObjects.Cast<ChangedPropertyContainer>().Single().Data as TJackpotListItem;

			if (transport == null)
			{
				return CallResult<JackpotName>.Empty;
			}

			var guid = transport.guid.GetBaseGUID();
			// The amount stays null when the server sends none, and JackpotName receives it as a
			// nullable decimal.
			var currentAmount = transport.currentAmount == null
				? (decimal?) null
				: (decimal?) transport.currentAmount.GetDecimal();

			return new CallResult<JackpotName>(new JackpotName(guid, transport.name, currentAmount));
		}

		/// <summary>
		/// Asks the server which tournament types use the jackpot. It then maps the returned ids to
		/// TourneyTypes through a converter built from Constants.TourneyTypes.
		/// </summary>
		public async Task<ListCallResult<TourneyTypes>> AnalizeJackpotUsage(BLBaseGUID jackpotId)
		{
			var args = new TAnalyzeJackpotUsagesInTournamentsArgs
			{
				jackpotGuid = jackpotId.GetGuid()
			};

			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.ANALYZE_JACKPOT_USAGES_IN_TOURNAMENTS, server, new object[] { args });

			if (!result.IsLoaded)
			{
				return ListCallResult<TourneyTypes>.EmptyList;
			}

			var tournamentsTypes = result.Objects.Cast<TJackpotUsagesInTournaments>().Single();
			var converter = new TourneyTypeEnumConverter(Constants.TourneyTypes);

			return new ListCallResult<TourneyTypes>(converter.CreateEnumList(tournamentsTypes.tournamentTypes));
		}
	}
}
