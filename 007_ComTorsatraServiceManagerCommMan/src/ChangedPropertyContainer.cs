namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// A changed object the server sent only by the properties that changed: Data is the raw
    /// transport of them, which a report row takes through UpdateProperties.
    /// </summary>
    public class ChangedPropertyContainer
    {
        public ChangedPropertyContainer(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }
}
