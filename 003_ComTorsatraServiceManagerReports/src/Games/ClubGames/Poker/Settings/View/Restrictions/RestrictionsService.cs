/*
 * Returns the chat accessibility dictionary, mapping GUID keys to display strings, from the shared
 * AllDictionaries instance for the server given at construction.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Restrictions;

public class RestrictionsService
{
    private readonly IServer server;

    public RestrictionsService(IServer server)
    {
        this.server = server;
    }

    public IDictionary<BLBaseGUID, string> GetChatDictionary()
    {
        return AllDictionaries.Instance.GetDictionary("DYID_CHAT_ACCESSIBILITY", server);
    }
}
