namespace KactusDiscovery
{
    using System.ServiceModel;

    /// <summary>
    /// Crea el canal WCF del contrato T hacia el servicio Kactus en net.tcp://{valueA}:{valueB}/{nombre del contrato}.
    /// </summary>
    public class ServiceWrapper<T>
    {
        private T channel;

        public ServiceWrapper(string valueA, string valueB)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.Transport);
            EndpointAddress address = new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name);
            this.channel = new ChannelFactory<T>(binding, address).CreateChannel();
        }

        public T Channel
        {
            get { return this.channel; }
        }
    }
}
