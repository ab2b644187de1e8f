using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// Finds the property descriptors of report object types: the component model properties and
    /// the program's IObjectPropertiesDescriptor classes, which are found by scanning the loaded
    /// assemblies.
    /// </summary>
    public static class ReflectionManager
    {
        private static readonly object syncRoot = new object();
        private static Dictionary<Type, Type> descriptorTypes;
        private static int scannedAssemblyCount;

        /// <summary>
        /// A new descriptor for the type; null when no descriptor class describes it.
        /// </summary>
        public static IObjectPropertiesDescriptor GetPropertiesDescriptor(Type type, IReadOnlyList<IServer> servers)
        {
            var descriptorTypesByObjectType = GetDescriptorTypes();
            return descriptorTypesByObjectType.TryGetValue(type, out var descriptorType)
                ? (IObjectPropertiesDescriptor)Activator.CreateInstance(descriptorType, true)
                : null;
        }

        /// <summary>
        /// Whether the servers meet a [Feature] or [FeatureNot]: FeatureManager's rule, which it gives
        /// when it is made; before that no server has a licensed feature.
        /// </summary>
        public static Func<FeatureAttribute, IReadOnlyList<IServer>, bool> FeatureRule { get; set; } = (feature, servers) => !feature.Visibility;

        /// <summary>
        /// The component model properties of the type that are displayed on the servers.
        /// </summary>
        public static PropertyDescriptorCollection GetPropertyDescriptorCollection(Type type, IReadOnlyList<IServer> servers)
        {
            return new PropertyDescriptorCollection(TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>().Where(property => IsDisplayed(property, servers)).ToArray());
        }

        /// <summary>
        /// The wrappers the view object names in its top, ordered and bottom lists, in their order,
        /// after the kept ones; all wrappers as they come when it names none (no view object, or its
        /// lists null or empty).
        /// </summary>
        public static IEnumerable<T> OrderByView<T>(IEnumerable<T> wrappers, IViewObject view, params string[] kept) where T : DescWrapper
        {
            var names = ViewNames(view);
            if (names.Count == 0)
            {
                return wrappers;
            }

            names.InsertRange(0, kept);
            return wrappers.Where(wrapper => names.Contains(wrapper.Name)).OrderBy(wrapper => names.IndexOf(wrapper.Name));
        }

        /// <summary>
        /// The names the view object's top, ordered and bottom lists give, in their order; empty when
        /// it names none.
        /// </summary>
        public static List<string> ViewNames(IViewObject view)
        {
            return new[] { view?.GetCommonTopProperties(), view?.GetOrderProperties(), view?.GetCommonBottomProperties() }
                .Where(list => list != null).SelectMany(list => list).ToList();
        }

        /// <summary>
        /// True when the servers meet each [Feature] and [FeatureNot] of the property (FeatureRule).
        /// </summary>
        public static bool IsDisplayed(PropertyDescriptor property, IReadOnlyList<IServer> servers)
        {
            return property.Attributes.OfType<FeatureAttribute>().All(feature => FeatureRule(feature, servers ?? new IServer[0]));
        }

        /// <summary>
        /// True when the object's type is marked [ReadOnly(true)].
        /// </summary>
        public static bool IsReadOnlyObject(IReportObject reportObject)
        {
            if (reportObject == null)
            {
                return false;
            }

            var attribute = (ReadOnlyAttribute)TypeDescriptor.GetAttributes(reportObject)[typeof(ReadOnlyAttribute)];
            return attribute != null && attribute.IsReadOnly;
        }

        /// <summary>
        /// Scans again only after more assemblies were loaded; a descriptor class needs a parameterless
        /// constructor to be found. Types that cannot be loaded (their base lives in an assembly that is
        /// not there) are skipped.
        /// </summary>
        private static Dictionary<Type, Type> GetDescriptorTypes()
        {
            lock (syncRoot)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (descriptorTypes != null && assemblies.Length == scannedAssemblyCount)
                {
                    return descriptorTypes;
                }

                var found = new Dictionary<Type, Type>();
                foreach (var descriptorType in assemblies.SelectMany(GetLoadableTypes))
                {
                    if (!IsDescriptorType(descriptorType))
                    {
                        continue;
                    }

                    var descriptor = (IObjectPropertiesDescriptor)Activator.CreateInstance(descriptorType, true);
                    if (descriptor.ObjectType != null && !found.ContainsKey(descriptor.ObjectType))
                    {
                        found.Add(descriptor.ObjectType, descriptorType);
                    }
                }

                descriptorTypes = found;
                scannedAssemblyCount = assemblies.Length;
                return descriptorTypes;
            }
        }

        private static bool IsDescriptorType(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters
                    && typeof(IObjectPropertiesDescriptor).IsAssignableFrom(type)
                    && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null);
            }
        }
    }
}
