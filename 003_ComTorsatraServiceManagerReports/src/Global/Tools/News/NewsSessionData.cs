/*
 * Builds the news categories and the news text parameters from the session's transport data the
 * first time each one is asked for, and keeps them for later calls.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The news part of the session data: the categories and the text parameters; built on first use.
    /// </summary>
    public partial class BLSessionData
    {
        private NewsTypesConfig newsTypesConfig;
        private IReadOnlyList<BLNewsTextParameter> newsParameters;

        /// <summary>
        /// ??= fills the field only once, so later reads return the same object and do not see
        /// later changes to the transport; a null type list gives a config with no types.
        /// </summary>
        internal NewsTypesConfig NewsTypesConfig => newsTypesConfig ??= new NewsTypesConfig(
            (Transport.newsTypes ?? new TNewsType[0]).Select(type => new NewsType(
                type.code.GetBaseGUID(),
                new NewsContentFormatEnumConverter(Constants.ContentFormats).CreateEnumList(type.contentFormats),
                new InternalLinkTypeConverter(Constants.MessageInternalLinkTypes).CreateEnumList(type.linkTypes),
                type.userAccessArea.GetBaseGUID())).ToList());

        /// <summary>
        /// A null list gives an empty list, which is cached as well.
        /// </summary>
        public IReadOnlyList<BLNewsTextParameter> NewsParameters => newsParameters ??=
            (Transport.newsParameters ?? new TNewsTextParameter[0]).Select(parameter => new BLNewsTextParameter(parameter)).ToList();
    }
}
