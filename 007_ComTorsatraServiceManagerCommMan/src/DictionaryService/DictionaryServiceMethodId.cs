namespace Com.Torsatra.ServiceManager.CommManagers.DictionaryService
{
    /// <summary>
    /// The id of one method of the server's dictionary service, which answers lists of named items.
    /// </summary>
    public sealed class DictionaryServiceMethodId
    {
        public DictionaryServiceMethodId(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
