using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.Faces;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.SessionStatistics;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// What a server told the client after the login: its constants, options, languages, wallet
    /// types, time zones, sites (faces), accounting config, statistics groups and dictionaries.
    /// </summary>
    public partial class BLSessionData
    {
        private readonly IReadOnlyDictionary<BLBaseGUID, BLWalletType> walletTypes;

        protected BLSessionData(TSessionData transport, IServer server)
        {
            Server = server;
            Transport = transport;
            Constants = new BLConstants(transport.constants);
            Options = new BLServerOptions(transport.options);
            Languages = (transport.languages ?? new TLanguage[0])
                .Select(language => new Language(new LanguageCode(language.code), language.name))
                .ToList();
            walletTypes = (transport.walletTypes ?? new TWalletType[0])
                .Select(CreateWalletType)
                .ToDictionary(walletType => walletType.Guid);
            ServerFormatProvider = new ServerFormatProvider(walletTypes);
            TimeZoneIds = transport.timeZoneIds ?? new string[0];
            var faces = transport.faces ?? new TFace[0];
            FacesDictionary = faces.ToDictionary(face => face.name, face => face.domain);
            FaceConfig = new BLFacesConfig(FacesDictionary);
            AccCoarseningConfig = transport.accCoarseningConfig == null ? null : new BLAccCoarseningConfig(transport.accCoarseningConfig);
            SessionStatisticsFilterGroups = (transport.sessionStatisticsFilterGroups ?? new TSessionStatisticsFilterGroup[0])
                .ToDictionary(
                    group => group.name,
                    group => (IReadOnlyList<SessionStatisticsFilterGroupEntry>)(group.entries ?? new TSessionStatisticsFilterGroupEntry[0])
                        .Select(entry => new SessionStatisticsFilterGroupEntry(entry.name, entry.percents))
                        .ToList());
            Dictionaries = new ServerDictionaries(server, transport.dictionaries, transport.countries);
            RemoteSystemsConfig = new BLRemoteSystemsConfig(transport.remoteSystems);
            GamesConfig = new BLGamesConfig(transport.gamesConfig);
        }

        public IServer Server { get; }

        /// <summary>
        /// The session data as the server sent it, for the parts that read more of it.
        /// </summary>
        protected TSessionData Transport { get; }

        public BLConstants Constants { get; }

        /// <summary>
        /// The game types the server runs.
        /// </summary>
        public BLGamesConfig GamesConfig { get; }

        /// <summary>
        /// The remote systems (game aggregators) the server is joined to.
        /// </summary>
        public BLRemoteSystemsConfig RemoteSystemsConfig { get; }

        public BLServerOptions Options { get; }

        public IReadOnlyList<Language> Languages { get; }

        public ServerFormatProvider ServerFormatProvider { get; }

        /// <summary>
        /// The tzdb ids of the time zones the server offers.
        /// </summary>
        public IReadOnlyList<string> TimeZoneIds { get; }

        /// <summary>
        /// The server's sites (faces) by name, each with its domain.
        /// </summary>
        public Dictionary<string, string> FacesDictionary { get; }

        public BLFacesConfig FaceConfig { get; }

        /// <summary>
        /// How the server keeps accounting data; null when it does not say.
        /// </summary>
        public BLAccCoarseningConfig AccCoarseningConfig { get; }

        /// <summary>
        /// The game session statistics by group name.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyList<SessionStatisticsFilterGroupEntry>> SessionStatisticsFilterGroups { get; }

        /// <summary>
        /// The server's dictionaries (DYID_*) and those built from the session data (SYNTH_*).
        /// </summary>
        public ServerDictionaries Dictionaries { get; }

        /// <summary>
        /// The wallet types that have all the attributes, by id, in the server's order.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, BLWalletType> GetWalletTypes(WalletAttributes attributes)
        {
            return walletTypes.Values.Where(walletType => walletType.Has(attributes)).ToDictionary(walletType => walletType.Guid);
        }

        /// <summary>
        /// The wallet types with the ids, by id, in the server's order; unknown ids are left out.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, BLWalletType> GetWalletTypes(IEnumerable<BLBaseGUID> walletIds)
        {
            var ids = new HashSet<BLBaseGUID>(walletIds);
            return walletTypes.Values.Where(walletType => ids.Contains(walletType.Guid)).ToDictionary(walletType => walletType.Guid);
        }

        /// <summary>
        /// The wallet type with the id; an unknown id throws.
        /// </summary>
        public BLWalletType GetWalletType(BLBaseGUID walletId)
        {
            if (walletId == null || !walletTypes.TryGetValue(walletId, out var walletType))
            {
                throw new ArgumentException($"The server {Server} has no wallet {walletId}.", nameof(walletId));
            }

            return walletType;
        }

        /// <summary>
        /// The names of the wallet types that have all the attributes, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> GetWalletNames(WalletAttributes attributes)
        {
            return GetWalletTypes(attributes).ToDictionary(pair => pair.Key, pair => pair.Value.Name);
        }

        public string GetWalletCurrencyCode(BLBaseGUID walletId)
        {
            return ServerFormatProvider.GetWalletCurrencyCode(walletId);
        }

        private static BLWalletType CreateWalletType(TWalletType transport)
        {
            var attributes = (transport.attributes ?? new string[0])
                .Aggregate(WalletAttributes.None, (all, name) => all | (WalletAttributes)Enum.Parse(typeof(WalletAttributes), name, true));
            return new BLWalletType(transport.guid.GetBaseGUID(), transport.name, transport.shortName, transport.currencyCode, attributes);
        }
    }
}
