namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions
{
    /// <summary>
    /// The names of the objects whose parameters a condition formula reads.
    /// </summary>
    public static class ParameterConsts
    {
        public const string TOURNAMENT = "tournament";
    }
}
