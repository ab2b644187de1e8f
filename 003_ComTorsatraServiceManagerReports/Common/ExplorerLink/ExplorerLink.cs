using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink
{
    /// <summary>
    /// A report value that names an object and, shown as a link, opens that object's explorer
    /// (ActionManager.OpenExplorerAction, registered per link type). It sorts by its name.
    /// </summary>
    [Serializable]
    public abstract class ExplorerLink : ILinkValue, IComparable
    {
        protected ExplorerLink(BLBaseGUID id, string name, bool showlink)
        {
            Id = id;
            Name = name;
            Showlink = showlink && id != null;
        }

        /// <summary>
        /// The id of the object the explorer opens for.
        /// </summary>
        public BLBaseGUID Id { get; }

        public string Name { get; }

        public bool Showlink { get; }

        public int CompareTo(object obj)
        {
            return string.Compare(Name, (obj as ExplorerLink)?.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
