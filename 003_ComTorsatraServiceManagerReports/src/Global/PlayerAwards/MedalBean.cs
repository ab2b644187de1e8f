using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    /// <summary>
    /// What the medal form shows and edits, and how it saves: the action logic fills it, the form
    /// changes it and calls Save, and the logic reports the outcome through the callbacks.
    /// </summary>
    class MedalBean
    {
        /// <summary>
        /// A medal's name and description in one language.
        /// </summary>
        public class LocalizedInfo
        {
            public LocalizedInfo(string name, string desciption)
            {
                Name = name;
                Desciption = desciption;
            }

            public string Name { get; set; }

            public string Desciption { get; set; }
        }

        public OperationType OperationType { get; set; }

        public LanguageCode DefaultLanguageCode { get; set; }

        public IReadOnlyList<Language> Languages { get; set; }

        public Dictionary<LanguageCode, LocalizedInfo> LocalizedInfos { get; set; }

        /// <summary>
        /// The medal types with their names, by id.
        /// </summary>
        public Dictionary<BLBaseGUID, string> MedalTypes { get; set; }

        /// <summary>
        /// The id of the Icon type.
        /// </summary>
        public BLBaseGUID IconType { get; set; }

        public BLBaseGUID SelectedType { get; set; }

        public int Weight { get; set; }

        public bool Activate { get; set; }

        public byte[] SmallImage { get; set; }

        public byte[] BigImage { get; set; }

        /// <summary>
        /// Sends the medal to the server.
        /// </summary>
        public Action Save { get; set; }

        /// <summary>
        /// Gets whether the save succeeded.
        /// </summary>
        public Action<bool> OnSaveCompleted { get; set; }

        /// <summary>
        /// Gets whether the medal of an edit was loaded.
        /// </summary>
        public Action<bool> OnLoadCompleted { get; set; }
    }
}
