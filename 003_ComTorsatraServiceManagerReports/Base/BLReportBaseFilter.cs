using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.UploadFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// The base of the reports' filters: the server the report is loaded from, the selectors its
    /// fields get for that server, the transport the server gets (GetTransport, which a filter
    /// builds and hands to InitFilter for the common fields) and saving with the user's layout. A
    /// saved filter is restored for the server with the same address, if one is logged in to. Its
    /// panel shows the properties its lists name (IViewObject), in their order.
    /// </summary>
    [Serializable]
    public abstract class BLReportBaseFilter : BLBaseFilter, ITransportable, ISerializable, IViewObject
    {
        private const string SERVER_URL = "Server.Url";

        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        [NonSerialized]
        private IServer server;

        protected BLReportBaseFilter()
        {
        }

        /// <summary>
        /// Sets each field marked by a FilterSelectorAttribute to its selector for the server, and
        /// each field of a selector type made with SelectorParameters to a new one.
        /// </summary>
        protected BLReportBaseFilter(IServer server)
        {
            this.server = server;
            foreach (var field in GetFields())
            {
                var selector = field.GetCustomAttributes(typeof(FilterSelectorAttribute), true).Cast<FilterSelectorAttribute>().FirstOrDefault();
                var withParameters = field.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(SelectorParameters) }, null);
                if (selector != null)
                {
                    field.SetValue(this, selector.CreateSelector(field.FieldType, server));
                }
                else if (withParameters != null)
                {
                    field.SetValue(this, withParameters.Invoke(new object[] { new SelectorParameters(server) }));
                }
            }
        }

        /// <summary>
        /// Restores the fields saved by GetObjectData, and the server from its address.
        /// </summary>
        protected BLReportBaseFilter(SerializationInfo si, StreamingContext ctx)
        {
            var url = si.GetString(SERVER_URL);
            server = ServerManager.Instance.GetAllActiveServers().FirstOrDefault(active => string.Equals(active.Url, url, StringComparison.OrdinalIgnoreCase));
            foreach (var field in GetFields())
            {
                field.SetValue(this, si.GetValue(Key(field), field.FieldType));
            }
        }

        [Browsable(false)]
        public override IServer Server => server;

        /// <summary>
        /// The first row of the page asked for, when the filter's report is paged.
        /// </summary>
        [Browsable(false)]
        public int PageStart { get; set; }

        /// <summary>
        /// The number of rows of a page, when the filter's report is paged.
        /// </summary>
        [Browsable(false)]
        public int PageSize { get; set; } = 500;

        /// <summary>
        /// The transport the server gets for this filter.
        /// </summary>
        public abstract object GetTransport();

        public virtual string[] GetCommonTopProperties()
        {
            return new string[0];
        }

        /// <summary>
        /// The names of the filter's properties in the order its editor shows them, the others not
        /// shown; null for all, in the order they are declared in.
        /// </summary>
        public virtual string[] GetOrderProperties()
        {
            return null;
        }

        public virtual string[] GetCommonBottomProperties()
        {
            return new string[0];
        }

        /// <summary>
        /// Fills the fields every filter has: the page, for a filter marked [Paging].
        /// </summary>
        protected virtual TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            return InitBaseFilter(baseFilter);
        }

        /// <summary>
        /// The common fields alone, for a filter whose InitFilter fills only its own.
        /// </summary>
        protected TBaseFilter InitBaseFilter(TBaseFilter baseFilter)
        {
            if (GetType().IsDefined(typeof(PagingAttribute), true))
            {
                baseFilter.firstResult = PageStart;
                baseFilter.maxResults = PageSize;
            }

            return baseFilter;
        }

        /// <summary>
        /// Fills the condition of an upload filter field: the uploaded values, or else the typed
        /// one (a text trimmed, a blank one left out).
        /// </summary>
        protected void SetUploadFilterData<T>(UploadFilterData<T> data, TUploadFilterValues<T> condition)
        {
            if (data == null || condition == null)
            {
                return;
            }

            if (data.IsUploaded)
            {
                condition.values = data.Uploaded.ToArray();
            }
            else if (data.Value is string text)
            {
                condition.value = (T)(object)TLConverter.PrepareString(text);
            }
            else
            {
                condition.value = data.Value;
            }
        }

        /// <summary>
        /// The initiator conditions with the server's ids of their kinds; null for none.
        /// </summary>
        protected TInitiatorFilter[] ConvertInitiatorFilters(InitiatorFilters initiatorFilters)
        {
            if (initiatorFilters == null || initiatorFilters.Items.Count == 0)
            {
                return null;
            }

            var types = SessionDataCache.Instance[Server].Constants.InitiatorTypes;
            return initiatorFilters.Items
                .Select(item => new TInitiatorFilter { type = TLConverter.PrepareGuid(item.GetTypeId(types)), login = TLConverter.PrepareString(item.Login) })
                .ToArray();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(SERVER_URL, server?.Url);
            foreach (var field in GetFields())
            {
                info.AddValue(Key(field), field.GetValue(this), field.FieldType);
            }
        }

        private System.Collections.Generic.IEnumerable<FieldInfo> GetFields()
        {
            for (var type = GetType(); type != null && type != typeof(BLReportBaseFilter); type = type.BaseType)
            {
                foreach (var field in type.GetFields(FieldFlags).Where(field => !field.IsNotSerialized && !field.IsLiteral && !field.IsInitOnly))
                {
                    yield return field;
                }
            }
        }

        private static string Key(FieldInfo field)
        {
            return field.DeclaringType.FullName + "." + field.Name;
        }
    }
}
