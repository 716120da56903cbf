using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    internal static class CommunicationUtils
    {
        /// <summary>
        /// Extention method to simplify service channel creation
        /// </summary>
        /// <typeparam name="T">Service client                    </typeparam>
        /// <param name="communicationProvider">CommunicationProvider</param>
        /// <param name="wcfServiceName">    WCF Service path     </param>
        /// <param name="factoryFunc">       <Binding, EndpointAddress , ClientClass> Func            </param>
        public static ClientWrapper<T> CreateConfiguredClient<T, Timpl>(this QcCommunicationProvider communicationProvider, 
            Func<Binding, EndpointAddress, Timpl> factoryFunc, string wcfServiceName, string servicePathLocal)
            where T : class
            where Timpl : ClientBase<T>, T
        {
            // The manager and the options come from the same provider, so the binding, address and
            // credentials match one connection mode.
            var communicationManager = communicationProvider.GetCommunicationManager();
            var options = communicationProvider.GetCommunicationOptions();

            var binding = communicationManager.CreateBinding();
            var endPointAddress = communicationManager.CreateEndpointAddress(wcfServiceName, servicePathLocal);            

            // The caller's factory builds the concrete client from the shared binding and address.
            var client = factoryFunc(binding, endPointAddress);
            
            // Credentials must be set before the channel opens, so this runs right after
            // construction and before the client is returned.
            options.SetOptions(client.ClientCredentials);

            // The wrapper closes the client when it is released.
            return ClientWrapper<T>.Create(client, i => i.Close());
        }

        /// <summary>
        /// Method to simplify creation service channel that requires instance of callback interface
        /// </summary>
        /// <typeparam name="T">Service client                    </typeparam>
        /// <param name="instanceContext">Instance of callback  </param>
        /// <param name="communicationProvider">CommunicationProvider</param>
        /// <param name="wcfServiceName">    WCF Service path     </param>
        /// <param name="factoryFunc">       <InstanceContext, Binding, EndpointAddress , ClientClass> Func            </param>
        public static ClientWrapper<T> CreateConfiguredClient<T, Timpl>(InstanceContext instanceContext, QcCommunicationProvider communicationProvider,
            Func<InstanceContext, Binding, EndpointAddress, Timpl> factoryFunc, string wcfServiceName, string servicePathLocal)
            where T : class
            where Timpl : ClientBase<T>, T
        {
            // Same as the overload above, for duplex clients that need a callback instance
            // context.
            var communicationManager = communicationProvider.GetCommunicationManager();
            var options = communicationProvider.GetCommunicationOptions();

            var binding = communicationManager.CreateBinding();
            var endPointAddress = communicationManager.CreateEndpointAddress(wcfServiceName, servicePathLocal);

            var client = factoryFunc(instanceContext, binding, endPointAddress);

            // Credentials are applied before the channel opens.
            options.SetOptions(client.ClientCredentials);

            return ClientWrapper<T>.Create(client, i => i.Close());
        }
    }
}
