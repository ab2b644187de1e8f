using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages
{
    /// <summary>
    /// Sent when another game is chosen: its name, game type and caption, and whether bad beat
    /// jackpots can be kept for it.
    /// </summary>
    internal class GameChangedMessage
    {
        public GameChangedMessage(string gameName, BLBaseGUID gameTypeId, string gameTypeCaption, bool isBBJEnabled)
        {
            GameName = gameName;
            GameTypeId = gameTypeId;
            GameTypeCaption = gameTypeCaption;
            IsBBJEnabled = isBBJEnabled;
        }

        public string GameName { get; }

        public BLBaseGUID GameTypeId { get; }

        public string GameTypeCaption { get; }

        public bool IsBBJEnabled { get; }
    }

    /// <summary>
    /// Sent when the betting cap changes.
    /// </summary>
    internal class CapChangedMessage
    {
        public CapChangedMessage(decimal cap)
        {
            Cap = cap;
        }

        public decimal Cap { get; }
    }

    /// <summary>
    /// Sent when the game or the blind position decides whether the ante is required, and whether
    /// the game is a mixed one.
    /// </summary>
    internal class AnteOptionRequiredMessage
    {
        public AnteOptionRequiredMessage(bool isAnteRequired, bool isMixedGame)
        {
            IsAnteRequired = isAnteRequired;
            IsMixedGame = isMixedGame;
        }

        public bool IsAnteRequired { get; }

        public bool IsMixedGame { get; }
    }

    /// <summary>
    /// Asks the editor to open a documentation page.
    /// </summary>
    internal class OpenWebDocPageMessage
    {
        public OpenWebDocPageMessage(WebDocPage docPage)
        {
            DocPage = docPage;
        }

        public WebDocPage DocPage { get; }
    }

    /// <summary>
    /// Sent when the game allows or forbids an option.
    /// </summary>
    internal class BaseOptionEnabledMessage
    {
        public BaseOptionEnabledMessage(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; }
    }

    /// <summary>
    /// The game allows bomb pots or not, and whether it is a 3x4 poker game.
    /// </summary>
    internal class BombPotOptionEnabledMessage : BaseOptionEnabledMessage
    {
        public BombPotOptionEnabledMessage(bool isEnabled, bool isPoker3X4)
            : base(isEnabled)
        {
            IsPoker3X4 = isPoker3X4;
        }

        public bool IsPoker3X4 { get; }
    }

    /// <summary>
    /// The game allows a betting cap or not (fixed limit games don't).
    /// </summary>
    internal class CapOptionEnabledMessage : BaseOptionEnabledMessage
    {
        public CapOptionEnabledMessage(bool isEnabled)
            : base(isEnabled)
        {
        }
    }

    /// <summary>
    /// The game requires a betting cap or not.
    /// </summary>
    internal class CapOptionRequiredMessage
    {
        public CapOptionRequiredMessage(bool capRequired)
        {
            CapRequired = capRequired;
        }

        public bool CapRequired { get; }
    }
}
