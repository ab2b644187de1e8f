using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters;
using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// Вью-Модель для работы с несколькими объектами
    /// </summary>
    /// <remarks>Используется в MultiObjectsReportView</remarks>
    public abstract class MultiObjectsReportViewModel : ReportViewModel, IMultiObjectsReportViewModel
    {
        /// <summary>
        /// Данные отчета
        /// </summary>
        protected BaseReportData ReportData { get; }

        /// <summary>
        /// Выбранные объекты
        /// </summary>
        public abstract IReadOnlyList<BLBase> SelectedObjects { get; }

        /// <summary>
        /// Все отображаемые объекты
        /// </summary>
        public abstract IReadOnlyList<BLBase> GetObjects();

        /// <summary>
        /// Событие выбора/отмены выбора
        /// </summary>
        public event EventHandler<ChangeObjectEventArgs> AfterSelectedObject;
        
        /// <summary>
        /// Событие переключения строки в гриде
        /// </summary>
        public event EventHandler<ChangeSelectionArgs> ChangeSelection;


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="reportData"></param>
        protected MultiObjectsReportViewModel(BaseReportData reportData)
        {
            ReportData = reportData;
        }

        /// <summary>
        /// Инвокатор события выбора/отмены выбора
        /// </summary>
        public void OnAfterSelectedObject()
        {
            AfterSelectedObject?.Invoke(this, new ChangeObjectEventArgs(SelectedObjects));
        }

        #region Функции работы с ссылками на объекты и классами

        /// <summary>
        /// Определение является ли искомое свойство ссылкой
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="obj">объект-владелец свойства</param>
        /// <returns></returns>
        protected bool IsLinkField(string fieldName, BLBase obj)
        {
            return ReportData.IsLinkField(fieldName, obj);
        }

        /// <summary>
        /// Распознавание что искомое свойство является ссылающимся на объект
        /// должен быть линк и не должно отвепляться
        /// </summary>
        /// <param name="wrapper"></param>
        /// <param name="value">Значения свойства</param>
        /// <returns></returns>
        public bool IsLinkField(PropDescWrapper wrapper, object value)
        {
            return ReportData.IsLinkField(wrapper, value);
        }

        /// <summary>
        /// Переход по ссылке
        /// </summary>
        /// <param name="fieldName">имя поля содержащего ссылку</param>
        /// <param name="obj">отображаемый объект</param>
        protected void OpenLink(string fieldName, BLBase obj)
        {
            // Navigation happens only when the clicked field is a link on that object and
            // something is selected; the link is then followed for the whole selection, not only
            // obj.
            if (!IsLinkField(fieldName, obj))
            {
                return;
            }
            if (!SelectedObjects.Any())
            {
                return;
            }
            ReportData.OpenLink(fieldName, SelectedObjects);
        }
       
        /// <summary>
        /// Открыть класс объектов по объекту
        /// </summary>
        public void OpenExplorer()
        {
            ReportData.OpenExplorer(SelectedObjects);
        }

        /// <summary>
        /// Вызвать действие по умолчанию
        /// </summary>
        public void CallDefaultAction()
        {
            ReportData.CallDefaultAction(SelectedObjects);
        }

        /// <summary>
        /// Получить дескриптор свойста по его имени
        /// </summary>
        /// <param name="field"></param>
        /// <returns>PropDescWrapper</returns>
        protected PropDescWrapper GetPropDescWrapper(string field)
        {
            return ReportData.PropertyDescriptors[field];
        }

        /// <summary>
        /// Описание свойств отображаемых объектов
        /// </summary>
        /// <remarks>Словарь свойств и их типов</remarks>
        public IReadOnlyDictionary<string, PropDescWrapper> ReportDescriptorsDictionary => ReportData.PropertyDescriptors;

        /// <summary>
        /// Получить описание свойства объектной модели по имени поля
        /// </summary>
        /// <param name="field">имя поля</param>
        /// <returns></returns>
        public IPropertyDescriptor GetPropertyDescriptor(string field)
        {
            return ReportData.GetPropertyDescriptor(field);
        }

        #endregion

        /// <summary>
        /// Инвокатор события переключения строки в гриде
        /// </summary>
        /// <param name="value">Новое состояние объекта</param>
        /// <param name="obj">Объект</param>
        protected void OnChangeSelection(bool value, BLBase obj)
        {
            ChangeSelection?.Invoke(this, new ChangeSelectionArgs(value, obj));
        }
    }
}
