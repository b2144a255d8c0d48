namespace com.mivenia.framework.common.services
{
    /// <summary>
    /// Delegate for handling the ServiceRegisteredEvent
    /// </summary>
    /// <param name="serviceName">Name of the service</param>
    public delegate void ServiceRegistered(string serviceName);
}
