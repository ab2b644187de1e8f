namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// How the members of a FeaturesSet combine.
    /// </summary>
    public enum FeatureOperator
    {
        /// <summary>
        /// Every feature and child set must pass.
        /// </summary>
        And,

        /// <summary>
        /// One passing feature or child set is enough.
        /// </summary>
        Or
    }
}
