namespace KactusDiscovery
{
    using System.ServiceModel;

    /// <summary>
    /// Crea el canal WCF del contrato T hacia el servicio Kactus en net.tcp://{servidor}:{puerto}/{nombre del contrato}.
    /// </summary>
    public class ServiceWrapper<T>
    {
        private T channel;

        public ServiceWrapper(string servidor, string puerto)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.Transport);
            // The path is the contract's type name, so the host must listen at the same name and
            // with the same Transport security, or the channel will not connect.
            EndpointAddress address = new EndpointAddress("net.tcp://" + servidor + ":" + puerto + "/" + typeof(T).Name);
            this.channel = new ChannelFactory<T>(binding, address).CreateChannel();
        }

        public T Channel
        {
            get { return this.channel; }
        }
    }
}
