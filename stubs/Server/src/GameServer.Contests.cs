// Stands in for the operator's game server: the contest settings of the Contests area.
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string CONTEST_SETTINGS = "contestSettings";

        /// <summary>
        /// Answers the Contests area's calls from the "contestSettings" table (TContestSetting): the
        /// contest settings report by its filter (a name mask and the status), reading a setting by
        /// its guid, and saving one (a mission-based setting with its missions; one whose parameters are
        /// missing is refused); the contests list (the runs of the settings) from the "contests" table
        /// by its settings and statuses; and the game types of the high combination contests and of
        /// the specific combination missions from the "hclGameTypeConfigs" and "sclGameTypeConfigs"
        /// tables, and the tournament parameters the TLT conditions may read from the
        /// "tltFormulaParameters" table.
        /// </summary>
        private void AnswerContests()
        {
            AddReport<TContestSettingsListFilter, TContestSettingsListItem>(CONTEST_SETTINGS);
            AddReport<TContestsListFilter, TContestsListItem>("contests");
            AnswerGet<TContestSetting>(MethodIdCM.GET_CONTEST_SETTING, CONTEST_SETTINGS);
            AnswerList<THclGameTypeConfig>(MethodIdCM.GET_HCL_GAME_TYPE_CONFIGS, "hclGameTypeConfigs");
            AnswerList<TSclGameTypeConfig>(MethodIdCM.GET_SCL_GAME_TYPE_CONFIGS, "sclGameTypeConfigs");
            AnswerList<TTltFormulaParameter>(MethodIdCM.GET_TLT_FORMULA_PARAMETERS, "tltFormulaParameters");
            methods.Add(MethodIdCM.SAVE_CONTEST_SETTING.Name, args => SaveContestSetting((TContestSetting)args[0]));
        }

        /// <summary>
        /// Stores the setting, a new one when it has no guid. The server's own fields stay as stored:
        /// the current contest, whether it has contests and what they paid. The setting is named by
        /// its content in the default language, else its first content. A setting whose parameters are
        /// missing (none, or a tournaments leaderboard without any points row) is refused.
        /// </summary>
        private ServerCallReply SaveContestSetting(TContestSetting setting)
        {
            if (setting.parameters == null || setting.parameters is TTltParameters tlt && tlt.tables?.Any(table => table.rows?.Length > 0) != true)
            {
                return Refuse("PARAMETERS_MISSING");
            }

            var stored = setting.guid == null ? null : store.Get<TContestSetting>(CONTEST_SETTINGS, setting.guid);
            setting.currentContest = stored?.currentContest;
            setting.hasContests = stored?.hasContests ?? false;
            setting.convertedTotalPaid = stored?.convertedTotalPaid;
            var language = (string)store.Rows("options").FirstOrDefault()?["defaultLanguageCode"];
            var content = setting.content?.FirstOrDefault(item => string.Equals(item.languageCode, language, StringComparison.OrdinalIgnoreCase))
                          ?? setting.content?.FirstOrDefault();
            setting.name = content?.name;
            return new ServerCallReply(changedObjects: new object[] { store.Save(CONTEST_SETTINGS, setting) });
        }
    }
}
