using System.ServiceModel;
namespace KactusDiscovery {
    /// <summary>
    /// Opens a sessionful channel of contract T to the application server at host and TCP port,
    /// on net.tcp://host:port/ContractName.
    /// </summary>
    public class ServiceWrapper<T> {
        public T Channel { get; private set; }

        public ServiceWrapper(string host, string port) {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + host + ":" + port + "/" + typeof(T).Name));
            Channel = factory.CreateChannel();
        }
    }
}
