using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category
{
    /// <summary>
    /// A kind of quick seat block as the category editor offers it: the kind and its caption.
    /// </summary>
    public class QuickSeatBlockUiType
    {
        public QuickSeatBlockUiType(QuickSeatBlockType blockType, string caption)
        {
            BlockType = blockType;
            Caption = caption;
        }

        public QuickSeatBlockType BlockType { get; }

        public string Caption { get; }
    }

    /// <summary>
    /// What the category editor is built with before anything loads: the category and the kinds of
    /// block the server knows.
    /// </summary>
    public class QuickSeatInitData
    {
        public QuickSeatInitData(QuickSeatCategory category, IReadOnlyList<QuickSeatBlockUiType> quickSeatBlockUiTypes)
        {
            Category = category;
            QuickSeatBlockUiTypes = quickSeatBlockUiTypes;
        }

        public QuickSeatCategory Category { get; }

        public IReadOnlyList<QuickSeatBlockUiType> QuickSeatBlockUiTypes { get; }
    }

    /// <summary>
    /// Gives the category editor's init data from the session data, with no server call.
    /// </summary>
    internal class QuickSeatCategoryInitService
    {
        private readonly IServer server;

        public QuickSeatCategoryInitService(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The category of the session data with the id (throws for an unknown one) and a UI type
        /// for each kind of block whose id the server's constants hold.
        /// </summary>
        public QuickSeatInitData GetQuickSeatInitData(BLBaseGUID categoryId)
        {
            var sessionData = SessionDataCache.Instance[server];
            var typeIds = new QuickSeatBlockTypeEnumConverter(sessionData.Constants.QuickSeatBlockTypes);
            var uiTypes = Enum.GetValues(typeof(QuickSeatBlockType)).Cast<QuickSeatBlockType>()
                .Where(type => typeIds.CreateId(type) != null)
                .Select(type => new QuickSeatBlockUiType(type, type.ToString()))
                .ToList();
            return new QuickSeatInitData(sessionData.QuickSeatCategories[categoryId], uiTypes);
        }
    }
}
