/*
 * Keeps, per server, the feature configuration items that server has, and decides whether a
 * feature or a nested set of features should be shown. AddFeature fills a two-level map keyed
 * first by server and then by feature enum. HasFeature looks a feature up across the given servers
 * and compares the result with the feature's wanted visibility. HasFeatures evaluates And/Or trees
 * of features recursively on top of HasFeature. The constructor installs this check as
 * ReflectionManager.FeatureRule, so that rule is only set once Instance has been read. Reset drops
 * everything recorded for one server.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.CommManagers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    public class FeatureManager
    {
        private const string GENERAL_FEATURE_KEY = "GENERAL";

        private static FeatureManager instance;

        private readonly IDictionary<IServer, IDictionary<Enum, BLFeatureConfigItem>> serversFeaturesDictionary;

        public static FeatureManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FeatureManager();
                }

                return instance;
            }
        }

        private FeatureManager()
        {
            serversFeaturesDictionary = new Dictionary<IServer, IDictionary<Enum, BLFeatureConfigItem>>();
            // Properties marked [Feature] or [FeatureNot] are displayed by this rule; a null server is none.
            ReflectionManager.FeatureRule = (feature, servers) => HasFeature(new Feature(feature.FeatureKey, feature.Visibility), servers.Where(server => server != null).ToList());
        }

        public void AddFeature(Enum featureKey, BLFeatureConfigItem featureConfigItem, IServer server)
        {
            IDictionary<Enum, BLFeatureConfigItem> features;
            // The per-server dictionary is created on first use, so a server appears in the map
            // only after its first feature is added.
            if (serversFeaturesDictionary.ContainsKey(server))
            {
                features = serversFeaturesDictionary[server];
            }
            else
            {
                features = new Dictionary<Enum, BLFeatureConfigItem>();
                serversFeaturesDictionary.Add(server, features);
            }

            // The same key added twice for one server throws, but it may still be added for a
            // different server.
            if (features.ContainsKey(featureKey))
            {
                throw new TorsatraException($"Feature {featureConfigItem.Name} already added");
            }

            features.Add(featureKey, featureConfigItem);
        }

        private BLAdminLogin GetAdmin(IServer server)
        {
            // The cast requires the server to be a ServerConnect; any other IServer type throws
            // InvalidCastException.
            return ((ServerConnect)server).Admin;
        }

        private bool HasFeature(Feature feature, ICollection<IServer> servers, string face = null)
        {
            if (feature == null) { return true; }
            bool hasAccess = false;
            Enum featureKey = feature.FeatureKey;
            // A key whose enum name is GENERAL, matched case-insensitively, counts as granted
            // whatever the servers are.
            if (string.Equals(featureKey.ToString(), GENERAL_FEATURE_KEY, StringComparison.OrdinalIgnoreCase))
            {
                hasAccess = true;
            }
            else if (servers != null)
            {
                // The first server that lists the key decides the result, since every branch
                // breaks once the key is found. Servers without the key are skipped.
                foreach (IServer server in servers)
                {
                    if (serversFeaturesDictionary.ContainsKey(server))
                    {
                        IDictionary<Enum, BLFeatureConfigItem> features = serversFeaturesDictionary[server];
                        if (features.ContainsKey(featureKey))
                        {
                            BLFeatureConfigItem featureConfigItem = features[featureKey];
                            string[] featureFaces = featureConfigItem.Faces;

                            // Null Faces means the feature is not limited to any face.
                            if (featureFaces == null)
                            {
                                hasAccess = true;
                                break;
                            }

                            // When a face is asked for and the feature does not list it, access
                            // stays false.
                            if (face != null && !featureFaces.Contains(face))
                            {
                                break;
                            }

                            BLAdminLogin admin = GetAdmin(server);
                            // An admin who is not a faces admin gets the feature, while a faces
                            // admin needs at least one face in common with the feature. Example:
                            // feature faces {A,B} and a faces admin with faces {C} give false.
                            hasAccess = !admin.IsFacesAdmin || admin.Faces.Any(f => featureFaces.Contains(f));
                            break;
                        }
                    }
                }
            }

            // Visibility can invert the test: with Visibility false, the check passes only when
            // access is missing. Example: no server has the key, so hasAccess is false, and
            // Visibility false returns true.
            return feature.Visibility == hasAccess;
        }

        public bool HasFeature(Feature feature, IServer server, string face = null)
        {
            List<IServer> servers = new List<IServer>();
            if (server != null) { servers.Add(server); }
            return HasFeature(feature, servers, face);
        }

        public bool HasFeatures(FeaturesSet featuresSet, IServer server, string face = null)
        {
            IList<IServer> servers = new List<IServer>();
            if (server != null) { servers.Add(server); }
            return HasFeatures(featuresSet, servers, face);
        }

        public bool HasFeatures(FeaturesSet featuresSet, ICollection<IServer> servers, string face = null)
        {
            // A null or empty set imposes no condition.
            if (featuresSet == null || featuresSet.IsEmpty) { return true; }
            Feature[] features = featuresSet.Features;
            FeaturesSet[] featureSets = featuresSet.FeatureSets;
            FeatureOperator featureOperator = featuresSet.FeatureOperator;
            switch (featureOperator)
            {
                // And needs every direct feature and every child set to pass. Features are checked
                // before child sets, and the first failure returns at once.
                case FeatureOperator.And:
                    if (featuresSet.HasFeatures)
                    {
                        foreach (Feature feature in features)
                        {
                            if (!HasFeature(feature, servers, face))
                            {
                                return false;
                            }
                        }
                    }

                    if (featuresSet.HasFeatureSets)
                    {
                        foreach (FeaturesSet childFeaturesSet in featureSets)
                        {
                            if (!HasFeatures(childFeaturesSet, servers, face))
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                // Or returns true on the first feature or child set that passes, and false if none
                // does.
                case FeatureOperator.Or:
                    if (featuresSet.HasFeatures)
                    {
                        foreach (Feature feature in features)
                        {
                            if (HasFeature(feature, servers, face))
                            {
                                return true;
                            }
                        }
                    }

                    if (featuresSet.HasFeatureSets)
                    {
                        foreach (FeaturesSet childFeaturesSet in featureSets)
                        {
                            if (HasFeatures(childFeaturesSet, servers, face))
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                default:
                    throw new TorsatraException("Unsupported feature operator: " + featureOperator);
            }
        }

        public ICollection<Enum> GetServerFeatures(IServer server)
        {
            if (serversFeaturesDictionary.ContainsKey(server))
            {
                return serversFeaturesDictionary[server].Keys;
            }

            // A server with no recorded features gets a new empty list.
            return new List<Enum>();
        }

        public void Reset(IServer server)
        {
            // Resetting a server that was never recorded does nothing.
            if (serversFeaturesDictionary.ContainsKey(server))
            {
                serversFeaturesDictionary.Remove(server);
            }
        }
    }
}
