using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Ban;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.BanList
{
    /// <summary>
    /// What a row tells the ban and unban actions of the player in it: who he is, the entry and
    /// the environment (such as a tournament) he is in, whether its session has started or is
    /// closed, and his ban if he has one.
    /// </summary>
    public interface IDataForBunUnbanAction
    {
        IServer Server { get; }

        BLBaseGUID PlayerId { get; }

        string PlayerLogin { get; }

        string Nickname { get; }

        int Entry { get; }

        BLBaseGUID EntityId { get; }

        string EnvironmentName { get; }

        bool IsStarted { get; }

        bool IsSessionClosed { get; }

        BLBanInfo BanInfo { get; }
    }
}
