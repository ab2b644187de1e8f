namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Single
{
    /// <summary>
    /// Sent when an object found by a search box is picked.
    /// </summary>
    public class FoundItemSelectedMessage<T>
    {
        public FoundItemSelectedMessage(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }

    /// <summary>
    /// Sent when the object picked in a search box is cleared.
    /// </summary>
    public class FoundItemClearedMessage
    {
    }
}
