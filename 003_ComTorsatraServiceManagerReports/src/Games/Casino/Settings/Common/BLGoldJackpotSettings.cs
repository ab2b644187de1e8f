/*
 * Gold jackpot settings loaded from a TGoldJackpotSettings: face, status, creator and date fields,
 * an enable flag, initial and target amounts, a percent and a per-game list. Per-game entries are
 * wrapped as BLGoldJackpotGameTypeSettings and kept sorted by game name. CreateTransport sends
 * back only the enable flag, both amounts, the percent and the per-game list.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public class BLGoldJackpotSettings : BLAbstractJackpotSettings
    {
        private readonly List<BLGoldJackpotGameTypeSettings> gameTypeSettings;

        public BLGoldJackpotSettings(TGoldJackpotSettings transport, IServer server) {
            Face = transport.face;
            // Status becomes a selector built from the DYID_JACKPOT_STATUS dictionary for this
            // server.
            Status = TLConverter.GetTypesSelector("DYID_JACKPOT_STATUS", server, transport.status);
            CreatorName = transport.creatorName;
            Date = TLConverterBase.GetDateTime(transport.date);
            // A null enable value in the transport counts as disabled.
            Enable = transport.enable ?? false;

            // The list is always created, so GameTypeSettings is never null even when the
            // transport has no entries.
            gameTypeSettings = new List<BLGoldJackpotGameTypeSettings>();
            if (!CollectionUtils.IsEmpty(transport.gameTypeSettings)) {
                foreach (TGoldJackpotGameTypeSetting settings in transport.gameTypeSettings) {
                    gameTypeSettings.Add(new BLGoldJackpotGameTypeSettings(settings, server));
                }
            }
            // Sort uses BLGoldJackpotGameTypeSettings.CompareTo, so entries are ordered by game
            // name; List.Sort is not stable, so entries with equal names may be in any order.
            gameTypeSettings.Sort();
            
            InitialAmount = TLConverter.GetMoney(transport.initialAmount, false);
            Percent = transport.percent;
            TargetAmount = TLConverter.GetMoney(transport.targetAmount, false);
        }

        public string Face { get; private set; }
        public TypesSelector Status { get; private set; }
        public string CreatorName { get; private set; }
        public DateTime Date { get; private set; }

        public bool Enable { get; set; }

        /// <summary>
        /// Returns the live list typed as ICollection, so entries a caller adds or removes are what
        /// CreateTransport sends.
        /// </summary>
        public ICollection<BLGoldJackpotGameTypeSettings> GameTypeSettings
        {
            get { return gameTypeSettings; }
        }

        public Money InitialAmount { get; set; }
        public double Percent { get; set; }
        public Money TargetAmount { get; set; }

        public override TAbstractJackpotSettings CreateTransport() {
            return new TGoldJackpotSettings {
                                                enable = Enable,
                                                initialAmount = TLConverter.PrepareMoney(InitialAmount),
                                                percent = Percent,
                                                targetAmount = TLConverter.PrepareMoney(TargetAmount),
                                                gameTypeSettings = TLConverter.PrepareBizObjectListToTransportArray<TGoldJackpotGameTypeSetting, BLGoldJackpotGameTypeSettings>(gameTypeSettings)
                                            };
        }
    }
}
