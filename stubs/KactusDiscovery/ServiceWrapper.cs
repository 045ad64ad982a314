// Stand-in for the discovery library's ServiceWrapper<T> (outside code, not served by a registry).
// It opens a WCF channel to {address}/{carpeta}/{interfaz}, the address taken from the calling program's
// appSettings key "KactusDiscovery.Address".
namespace KactusDiscovery {

    public class ServiceWrapper<T> {

        /// <summary>
        /// Channel to the endpoint, open once the wrapper is built
        /// </summary>
        public T Channel { get; private set; }

        /// <param name="carpeta">carpeta a buscar en el servidor</param>
        /// <param name="interfaz">interfaz del sistema que busca</param>
        public ServiceWrapper(string carpeta, string interfaz) {
            string address = System.Configuration.ConfigurationManager.AppSettings["KactusDiscovery.Address"];
            System.ServiceModel.ChannelFactory<T> factory = new System.ServiceModel.ChannelFactory<T>(
                new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None),
                new System.ServiceModel.EndpointAddress(address + "/" + carpeta + "/" + interfaz));
            Channel = factory.CreateChannel();
        }
    }
}
