// Stand-in of the Kactus back end: hosts KEdPinmeServicio on net.tcp at the address that
// KactusDiscovery.ServiceWrapper builds, for localhost and the port given on the command line.
namespace KEdPinmeServer
{
    using System;
    using System.ServiceModel;
    using System.Threading;
    using KEdPinmeBD.ServiceReference;

    public class Program
    {
        public static ServiceHost Abrir(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(KEdPinmeServicio));
            host.AddServiceEndpoint(typeof(IKEdPinmeWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + puerto + "/" + typeof(IKEdPinmeWCF).Name);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            ServiceHost host = Abrir(int.Parse(args[0]));
            Console.WriteLine("Escuchando en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
