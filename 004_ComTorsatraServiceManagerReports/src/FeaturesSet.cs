namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// Features and nested sets of features, combined by one operator.
    /// </summary>
    public class FeaturesSet
    {
        public FeaturesSet(FeatureOperator featureOperator, params Feature[] features)
            : this(featureOperator, features, null)
        {
        }

        public FeaturesSet(FeatureOperator featureOperator, Feature[] features, FeaturesSet[] featureSets)
        {
            FeatureOperator = featureOperator;
            Features = features ?? new Feature[0];
            FeatureSets = featureSets ?? new FeaturesSet[0];
        }

        public FeatureOperator FeatureOperator { get; }

        public Feature[] Features { get; }

        public FeaturesSet[] FeatureSets { get; }

        public bool HasFeatures => Features.Length > 0;

        public bool HasFeatureSets => FeatureSets.Length > 0;

        /// <summary>
        /// A set with neither features nor child sets, which every server passes.
        /// </summary>
        public bool IsEmpty => !HasFeatures && !HasFeatureSets;
    }
}
