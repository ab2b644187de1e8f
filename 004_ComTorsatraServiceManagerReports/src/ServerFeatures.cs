using System;
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Gives FeatureManager the licensed features a server reported at the login, each under the
    /// feature key of its name. The registrators register the enums of the keys.
    /// </summary>
    public static class ServerFeatures
    {
        private static readonly List<Type> keyTypes = new List<Type>();

        public static void RegisterKeys(Type featureKeysType)
        {
            keyTypes.Add(featureKeysType);
        }

        /// <summary>
        /// A feature that no registered key names is left out.
        /// </summary>
        public static void Add(ServerConnect server)
        {
            foreach (BLFeatureConfigItem feature in server.Features)
            {
                foreach (Type keyType in keyTypes)
                {
                    if (Enum.IsDefined(keyType, feature.Name))
                    {
                        FeatureManager.Instance.AddFeature((Enum)Enum.Parse(keyType, feature.Name), feature, server);
                    }
                }
            }
        }
    }
}
