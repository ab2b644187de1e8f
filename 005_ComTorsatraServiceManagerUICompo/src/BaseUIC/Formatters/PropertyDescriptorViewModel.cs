using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using System;
using System.Windows;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Formatters
{
    /// <summary>
    /// Вью-модель для описания свойства объекта
    /// </summary>
    public class PropertyDescriptorViewModel : BaseViewModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="propDescWrapper">Дескриптор свойства объекта объекта</param>
        /// <param name="propertyDescriptor">Описание свойства объектной модели</param>
        public PropertyDescriptorViewModel(DescWrapper propDescWrapper, IPropertyDescriptor propertyDescriptor)
        {
            PropDescWrapper = propDescWrapper;
            PropertyDescriptor = propertyDescriptor;
            // With no property descriptor every flag stays false and both templates stay null.
            if(propertyDescriptor != null)
            { 
                IsValueFormatter = propertyDescriptor.ValueFormatter != null;
                IsValueDescriptionFormatter = propertyDescriptor.ValueDescriptionFormatter != null;
                // HTML takes precedence, so a property that is both memo and HTML counts only as
                // HTML.
                IsMemo = propertyDescriptor.IsMemo && !propertyDescriptor.IsHtml;
                IsHtml = propertyDescriptor.IsHtml;
                IsRightIcon = propertyDescriptor.IsRightIcon;
                IsSparkline = propertyDescriptor.IsSparkline;
                IsIconFormatter = propertyDescriptor.IconFormatter != null;
                // The dictionary is loaded once and shared by both template lookups; a null path
                // gives a null dictionary.
                var resourceDictionary = LoadResourceDictionary(propertyDescriptor);
                ValueTemplate = GetDataTemplate(propertyDescriptor.ValueTemplateKey, resourceDictionary);
                ValueDescriptionTemplate = GetDataTemplate(propertyDescriptor.ValueDescriptionTemplateKey, resourceDictionary);
            }
        }
        /// <summary>
        /// Дескриптор свойства объекта
        /// </summary>
        public DescWrapper PropDescWrapper { get; }

        /// <summary>
        /// DataTemlate значения
        /// </summary>
        public DataTemplate ValueTemplate { get; }

        /// <summary>
        /// Есть ли DataTemlate значения
        /// </summary>
        public bool IsValueTemplate => ValueTemplate != null;
        
        /// <summary>
        /// DataTemlate описания значения
        /// </summary>
        public DataTemplate ValueDescriptionTemplate { get; }

        /// <summary>
        /// Есть ли DataTemlate описания значения
        /// </summary>
        public bool IsValueDescriptionTemplate => ValueDescriptionTemplate != null;

        /// <summary>
        /// Описание свойства объектной модели
        /// </summary>
        public IPropertyDescriptor PropertyDescriptor { get; }

        /// <summary>
        /// Есть ли форматтер для значения
        /// </summary>
        public bool IsValueFormatter { get; }

        /// <summary>
        /// Есть ли форматтер для описания значения
        /// </summary>
        public bool IsValueDescriptionFormatter { get; }

        /// <summary>
        /// Описание свойства объектной модели - простой текст
        /// </summary>
        public bool IsMemo { get; }

        /// <summary>
        /// Описание свойства объектной модели - html текст
        /// </summary>
        public bool IsHtml { get; }

        /// <summary>
        /// Отображать иконку справа
        /// </summary>
        public bool IsRightIcon { get; }
       
        /// <summary>
        /// Отображать спарклайны
        /// </summary>
        public bool IsSparkline { get; }

        /// <summary>
        /// Может провайдить иконки
        /// </summary>
        public bool IsIconFormatter { get; }

        /// <summary>
        /// Получить DataTemlate по ключу из словаря ресурсов
        /// </summary>
        /// <param name="templateKey"></param>
        /// <param name="resourceDictionary"></param>
        /// <returns></returns>
        private static DataTemplate GetDataTemplate(string templateKey, ResourceDictionary resourceDictionary)
        {
            if (string.IsNullOrEmpty(templateKey))
            {
                return null;
            }
            // The cast throws if the resource is not a DataTemplate; a key given without a
            // resource path fails on the null dictionary.
            return (DataTemplate)resourceDictionary[templateKey];
        }

        /// <summary>
        /// Загрузить словарь ресурсов описания свойства
        /// </summary>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
        private static ResourceDictionary LoadResourceDictionary(IPropertyDescriptor propertyDescriptor)
        {
            if(propertyDescriptor.ResourcesPath == null)
            {
                return null;
            }
            // The path names a compiled XAML resource of the descriptor's assembly, relative to
            // that part's source folder (src/); the cast requires its root element to be a
            // ResourceDictionary.
            var assembly = propertyDescriptor.GetType().Assembly.GetName().Name;
            return (ResourceDictionary)Application.LoadComponent(new System.Uri($"/{assembly};component/src/{propertyDescriptor.ResourcesPath}", System.UriKind.Relative));
        }
    }
}
