using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Helpers;
using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// Класс предоставляющий:
    /// - Дескрипторы объекта;
    /// - Конвертирование значений для объекта;
    /// - Навигацию;
    /// </summary>
    /// <remarks>Используется в ObjectParametersView и MultiObjectsReportView</remarks>
    public class BaseReportData
    {
        /// <summary>
        /// Имя колонки для GUID объекта
        /// </summary>
        public const string GUID_STRING = "GuidString";

        /// <summary>
        /// Имя колонки выделения значений
        /// </summary>
        public const string SELECTION_COLUMN_NAME = "Selection";

        private readonly INavigationService navigationService;
        private readonly ISessionEnvironment sessionEnvironment;

        /// <summary>
        /// Строгое имя поля статуса объекта
        /// </summary>
        private const string STATUS_STATE = "StatusState";

        /// <summary>
        /// Описания свойств объекта отчета
        /// </summary>
        private readonly Dictionary<string, PropDescWrapper> propertyDescriptors;

        /// <summary>
        /// The grid's columns, chosen and ordered once (ReportDescriptors).
        /// </summary>
        private readonly List<PropDescWrapper> reportDescriptors;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="typeObject"></param>
        /// <param name="servers">Связанный/целевой маркет</param>
        /// <param name="navigationService"></param>
        /// <param name="sessionEnvironment"></param>
        public BaseReportData(Type typeObject, IReadOnlyList<IServer> servers, INavigationService navigationService, ISessionEnvironment sessionEnvironment)
        {
            Servers = servers;
            ObjectPropertiesDescriptor = ReflectionManager.GetPropertiesDescriptor(typeObject, servers);
            var pdc = ReflectionManager.GetPropertyDescriptorCollection(typeObject, servers);
            propertyDescriptors = new Dictionary<string, PropDescWrapper>();

            // Only descriptors backed by a readable CLR property of the same name are kept, and
            // the status field is always left out of the report columns.
            foreach (PropertyDescriptor descriptor in pdc)
            {
                var clrProp = typeObject.GetProperty(descriptor.Name);
                if (clrProp != null && clrProp.CanRead && clrProp.Name != STATUS_STATE)
                {
                    var propDescWrapper = new PropDescWrapper(descriptor, clrProp);
                    // Dictionary.Add throws if two descriptors share a wrapper name, so descriptor
                    // names must be unique per type.
                    propertyDescriptors.Add(propDescWrapper.Name, propDescWrapper);
                }
            }

            // The lists are constant, so an object of the row type that no constructor filled gives them.
            var viewObject = typeof(IViewObject).IsAssignableFrom(typeObject) ? (IViewObject)FormatterServices.GetUninitializedObject(typeObject) : null;
            reportDescriptors = ReflectionManager.OrderByView(
                propertyDescriptors.Values.Where(descriptor => descriptor.IsBrowsable || descriptor.Name == GUID_STRING), viewObject, GUID_STRING, SELECTION_COLUMN_NAME).ToList();
            this.navigationService = navigationService;
            this.sessionEnvironment = sessionEnvironment;
        }

        /// <summary>
        /// Связанный/целевой маркет
        /// </summary>
        public IReadOnlyList<IServer> Servers { get; }

        /// <summary>
        /// Описания свойств объекта отчета
        /// </summary>
        public IReadOnlyDictionary<string, PropDescWrapper> PropertyDescriptors => propertyDescriptors;

        /// <summary>
        /// Описания столбцов грида
        /// </summary>
        /// <remarks>The browsable properties and the grid's own GuidString; of a row type that lists its
        /// columns, just those, in the list's order, after GuidString and Selection.</remarks>
        public virtual IReadOnlyList<PropDescWrapper> ReportDescriptors => reportDescriptors;

        /// <summary>
        /// Получить описание свойства объектной модели по имени поля
        /// </summary>
        /// <param name="field">имя поля</param>
        /// <returns></returns>
        public IPropertyDescriptor GetPropertyDescriptor(string field)
        {
            return ObjectPropertiesDescriptor?.GetPropertyDescriptor(field);
        }

        /// <summary>
        /// Распознавание возможности копирования для объекта
        /// </summary>
        public bool EnableCopyAndExportData => sessionEnvironment == null || sessionEnvironment.EnableCopyAndExportData;

        /// <summary>
        /// Дескриптор свойств объекта
        /// </summary>
        public IObjectPropertiesDescriptor ObjectPropertiesDescriptor { get; }

        /// <summary>
        /// Провайдер форматов
        /// </summary>
        public IFormatProvider FormatProvider => sessionEnvironment.FormatProvider;

        /// <summary>
        /// Компаратор денег
        /// </summary>
        public IComparer<ISummableValueKey> MoneyComparer => sessionEnvironment.MoneyComparer;

        /// <summary>
        /// Очистка данных перед загрузкой новых
        /// </summary>
        public virtual void Clear()
        {
            propertyDescriptors.Clear();
            reportDescriptors.Clear();
        }

        #region Функции работы с ссылками на объекты и классами

        /// <summary>
        /// Распознавание что искомое свойство является ссылающимся на объект,
        /// должен быть линк и не должно отвепляться
        /// </summary>
        /// <param name="wrapper"></param>
        /// <returns></returns>
        private bool IsShowLink(PropDescWrapper wrapper)
        {
            // A link is shown for ordinary users when the wrapper asks for it, but for a faces
            // admin only when ShowLinkForFacesAdmin is set; that flag also forces the link for
            // everyone else.
            return ((wrapper.IsShowLink && !sessionEnvironment.FacesAdminLoggedIn) || wrapper.ShowLinkForFacesAdmin);
        }

        /// <summary>
        /// Определение является ли искомое свойство ссылкой
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="obj">объект-владелец свойства</param>
        /// <returns></returns>
        public bool IsLinkField(string fieldName, BLBase obj)
        {
            // The indexer throws KeyNotFoundException for a field that was filtered out, such as
            // the status field.
            var wrapper = PropertyDescriptors[fieldName];
            if (!IsShowLink(wrapper))
            {
                return false;
            }
            var value = wrapper.GetValue(obj);
            return IsLinkField(wrapper, value);
        }

        /// <summary>
        /// Распознавание что искомое свойство является ссылающимся на объект
        /// </summary>
        /// <param name="wrapper"></param>
        /// <param name="value">Значения свойства</param>
        /// <returns></returns>
        public bool IsLinkField(PropDescWrapper wrapper, object value)
        {
            if (!IsShowLink(wrapper))
            {
                return false;
            }
            // Link-valued properties need a non-null value with Showlink set that is not the
            // navigation root; any other property counts as a link whenever its text is non-empty.
            var type = wrapper.GetInnerProperty();
            if (typeof(ILinkValue).IsAssignableFrom(type))
            {
                var linkValue = (ILinkValue)value;
                // IsRootObject receives the value before the null check, so it is also called with
                // null.
                var isRootObject = navigationService.IsRootObject(linkValue);
                return linkValue != null && linkValue.Showlink && !isRootObject;
            }
            return value != null && !string.IsNullOrEmpty(value.ToString());
        }

        /// <summary>
        /// Открыть класс объектов по объекту
        /// </summary>
        public void OpenExplorer(IReadOnlyList<BLBase> selectedObjects)
        {
            // Uses the first selected object to decide the explorer; First throws on an empty
            // selection.
            var obj = selectedObjects.First() as IExplorable;
            if (obj != null)
            {
                var fieldName = obj.DefaultExplorer;
                // An empty DefaultExplorer means no explorer is opened.
                if (fieldName != string.Empty)
                {
                    var wrapper = PropertyDescriptors[fieldName];
                    navigationService.OpenExplorer(selectedObjects, wrapper.PropDesc);
                }
            }
        }

        /// <summary>
        /// Переход по ссылке
        /// </summary>
        /// <param name="fieldName">имя поля содержащего ссылку</param>
        /// <param name="selectedObjects">отображаемый объект</param>
        public void OpenLink(string fieldName, IReadOnlyList<BLBase> selectedObjects)
        {
            var wrapper = PropertyDescriptors[fieldName];
            // A ShowLinkKey selects a named link target; without one the property's descriptor
            // itself is used to open an explorer.
            if (wrapper.ShowLinkKey != null)
            {
                navigationService.OpenLink(selectedObjects, wrapper.ShowLinkKey);
            }
            else
            {
                navigationService.OpenExplorer(selectedObjects, wrapper.PropDesc);
            }
        }

        /// <summary>
        /// Открыть выбранные объекты
        /// </summary>
        /// <param name="selectedObjects">выбранные объекты</param>
        public void OpenObjects(IReadOnlyList<BLBase> selectedObjects)
        {
            navigationService.OpenObjects(selectedObjects);
        }

        /// <summary>
        /// Вызвать действие по умолчанию
        /// </summary>
        /// <param name="selectedObjects">выбранные объекты</param>
        public void CallDefaultAction(IReadOnlyList<BLBase> selectedObjects)
        {
            navigationService.CallDefaultAction(selectedObjects);
        }

        #endregion

        #region Конвертирование значений ячеек грида

        /// <summary>
        /// Конвертирование значений ячеек грида с учетом его особенностей
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual object ConvertValue(PropDescWrapper desc, object value)
        {
            // Role GUID fields are always masked with a fixed string regardless of their value.
            if (desc.HasEditMask && desc.EditMask == EditMaskKeys.RoleGuid)
            {
                return "******";
            }
            if (value is IMultiSelector) { return value.ToString(); }
            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                // DateTime.MinValue is treated as "no date" and becomes null so the cell stays
                // empty; other dates are shifted to local time.
                return dateTime == DateTime.MinValue ? new DateTime?() : ConvertDateTime(dateTime);
            }
            if (value is BasePair<DateTime> dateTimePair)
                return GetLocalDateTimePair(dateTimePair);
            if (value is ImageData imageData)
            {
                return imageData.Content;
            }
            if (value is IReportValue reportValue)
            {
                // Report values are unwrapped and converted again, so nested wrappers, dates and
                // masks inside them get the same treatment.
                return ConvertValue(desc, reportValue.Value);
            }
            return value;
        }

        /// <summary>
        /// Перевод даты в локальное время
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private static DateTime? ConvertDateTime(DateTime? dateTime)
        {
            return TimeZoneManager.Instance.GetLocal(dateTime);
        }

        /// <summary>
        /// Перевод даты в локальное время
        /// </summary>
        /// <param name="pair"></param>
        /// <returns></returns>
        private static BasePair<DateTime> GetLocalDateTimePair(BasePair<DateTime> pair)
        {
            // Works on a clone so the pair held by the business object keeps its original times.
            var result = (BasePair<DateTime>)pair.Clone();
            result.From = ConvertDateTime(result.From);
            result.To = ConvertDateTime(result.To);
            return result;
        }
        #endregion

        /// <summary>
        /// Получить группы свойств для заданного отчета. Параметры только для чтения
        /// </summary>
        /// <returns>Категорированные свойства</returns>
        public IReadOnlyDictionary<string, ICollection<PropDescWrapper>> GetCategories()
        {
            var result = new Dictionary<string, ICollection<PropDescWrapper>>();
            foreach (var wrapper in ReportDescriptors)
            {
                // Properties whose category text is null are left out of every group; groups keep
                // the order descriptors are enumerated in.
                var categoryText = GetPropertyDescriptor(wrapper.Name).GetOrderedCategoryText(wrapper, Servers);
                if (categoryText != null)
                {
                    ICollection<PropDescWrapper> descriptorCollection;
                    if (result.ContainsKey(categoryText))
                    {
                        descriptorCollection = result[categoryText];
                    }
                    else
                    {
                        descriptorCollection = new List<PropDescWrapper>();
                        result.Add(categoryText, descriptorCollection);
                    }
                    descriptorCollection.Add(wrapper);
                }
            }
            return result;
        }
    }
}
