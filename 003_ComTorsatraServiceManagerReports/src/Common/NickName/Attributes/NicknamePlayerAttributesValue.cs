using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Ban;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.NickName.Attributes
{
    /// <summary>
    /// A player's nickname with the marks a fraud check looks for: a ban, a CAPTCHA he was asked,
    /// third-party software, a HUD, and whether he is suspicious or a bot; the entry (a re-entry
    /// number above 1) follows the nickname. It sorts by its text.
    /// </summary>
    [Serializable]
    public class NicknamePlayerAttributesValue : IComparable
    {
        public NicknamePlayerAttributesValue(string nickname, BLBanInfo banInfo, BLCaptcha captcha, IReadOnlyList<BLBaseGUID> thirdPartySoft,
            bool suspicious, bool bot, int entry, bool hud)
        {
            Nickname = nickname;
            BanInfo = banInfo;
            Captcha = captcha;
            ThirdPartySoft = thirdPartySoft;
            Suspicious = suspicious;
            Bot = bot;
            Entry = entry;
            Hud = hud;
        }

        public string Nickname { get; }

        public BLBanInfo BanInfo { get; }

        public BLCaptcha Captcha { get; }

        public IReadOnlyList<BLBaseGUID> ThirdPartySoft { get; }

        public bool Suspicious { get; }

        public bool Bot { get; }

        public int Entry { get; }

        public bool Hud { get; }

        /// <summary>
        /// The marks the player has, in a fixed order; empty for none.
        /// </summary>
        public IReadOnlyList<string> Marks
        {
            get
            {
                var marks = new List<string>();
                if (BanInfo != null)
                {
                    marks.Add("banned");
                }

                if (Captcha != null)
                {
                    marks.Add("CAPTCHA");
                }

                if (ThirdPartySoft != null && ThirdPartySoft.Count > 0)
                {
                    marks.Add("3rd-party soft");
                }

                if (Hud)
                {
                    marks.Add("HUD");
                }

                if (Suspicious)
                {
                    marks.Add("suspicious");
                }

                if (Bot)
                {
                    marks.Add("bot");
                }

                return marks;
            }
        }

        public int CompareTo(object obj)
        {
            return string.Compare(ToString(), obj?.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// For example "Shark #2 [banned, HUD]".
        /// </summary>
        public override string ToString()
        {
            var text = Entry > 1 ? $"{Nickname} #{Entry}" : Nickname;
            var marks = Marks;
            return marks.Count == 0 ? text : $"{text} [{string.Join(", ", marks)}]";
        }
    }
}
