/*
 * Base view model for the game-parameters part of a poker table group settings editor. It holds a
 * game-speed view model and hands the settings lifecycle on to it: SetSettings loads from a
 * PokerTableGroupSetting, SetDefault resets it, Save writes back into the same setting type, and
 * SetViewMode locks it. Subclasses supply the table attributes through GetPokerTableAttributes.
 * The constructor also subscribes to wallet-change messages, so MoneyFormat follows the current
 * wallet. It also creates a command that opens the game speed documentation page using the
 * GameService page URL.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.ChinesePoker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;

internal abstract class PokerTableGroupGameParametersViewModel : BasePokerTableGroupViewModel
{
    protected readonly IMessenger messenger;
    private readonly GameSpeedPokerTableViewModel pokerChineseTableGameSpeedViewModel;
    protected readonly GameService service;
    private IMoneyFormat moneyFormat;

    protected PokerTableGroupGameParametersViewModel(IMessenger messenger, GameSpeedPokerTableViewModel pokerChineseTableGameSpeedViewModel, GameService service)
    {
        this.messenger = messenger;
        this.pokerChineseTableGameSpeedViewModel = pokerChineseTableGameSpeedViewModel;
        this.service = service;
        // The subscription is made in the constructor, so a wallet change at any point in this
        // object's life updates MoneyFormat for bindings.
        messenger.Register<WalletChangedMessage>(this, OnWalletChanged);
        OpenGameSpeedDocLinkCommand = new DelegateCommand(OpenGameSpeedDocLink);
    }

    public IMoneyFormat MoneyFormat { get => moneyFormat; set => SetPropertyValue(ref moneyFormat, value); }

    public ICommand OpenGameSpeedDocLinkCommand { get; }

    public override void SetViewMode()
    {
        IsReadOnly = true;
        // The flag is copied after this view model sets its own, so the nested game-speed view
        // model is read-only too; without this its fields would stay editable in view mode.
        pokerChineseTableGameSpeedViewModel.IsReadOnly = IsReadOnly;
    }

    public override void SetSettings(PokerTableGroupSetting pokerTableSetting)
    {
        pokerChineseTableGameSpeedViewModel.SetSettings(pokerTableSetting);
    }

    public override void SetDefault()
    {
        pokerChineseTableGameSpeedViewModel.SetDefault();
    }

    public abstract IReadOnlyList<PokerTableAttribute> GetPokerTableAttributes();

    public override void Save(PokerTableGroupSetting pokerTableSetting)
    {
        pokerChineseTableGameSpeedViewModel.Save(pokerTableSetting);
    }

    private void OnWalletChanged(WalletChangedMessage obj)
    {
        MoneyFormat = obj.MoneyFormat;
    }

    private void OpenGameSpeedDocLink()
    {
        WebDocPages.DOCS_URL_POKER_TABLE_GAME_SPEED_MODE.Open(service.WebDocPageUrl);
    }
}
