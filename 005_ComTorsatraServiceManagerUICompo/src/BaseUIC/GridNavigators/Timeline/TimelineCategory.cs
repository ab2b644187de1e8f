namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline
{
    /// <summary>
    /// A row of a timeline report; items with equal ids share the row.
    /// </summary>
    public class TimelineCategory
    {
        public TimelineCategory(object id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public object Id { get; }

        public string Caption { get; }

        public override bool Equals(object obj)
        {
            return obj is TimelineCategory category && Equals(Id, category.Id);
        }

        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }
    }
}
