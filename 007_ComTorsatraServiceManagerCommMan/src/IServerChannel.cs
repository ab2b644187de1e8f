using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// The way to one server: it takes a call with its arguments already in transport form and
    /// returns the server's reply. The communication layer calls it off the UI thread, so an
    /// implementation must bear calls from several threads.
    /// </summary>
    public interface IServerChannel
    {
        /// <summary>
        /// Runs one method of the server's main service.
        /// </summary>
        ServerCallReply Call(MethodId methodId, object[] arguments);

        /// <summary>
        /// Runs one method of the server's dictionary service.
        /// </summary>
        ServerCallReply CallDictionary(DictionaryServiceMethodId methodId, object[] arguments);
    }
}
