namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// The id of one method of the server's main service; the server knows it by its name.
    /// </summary>
    public sealed class MethodId
    {
        public MethodId(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
