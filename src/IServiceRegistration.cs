using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Registers services into the host's configuration.
    /// </summary>
    public interface IServiceRegistration
    {
        /// <summary>
        /// Registers the <paramref name="implementationType"/> as the implementation of the <paramref name="serviceType"/>.
        /// </summary>
        /// <param name="serviceType"> The type of the service. </param>
        /// <param name="implementationType"> The type implementing the service. </param>
        void RegisterService(Type serviceType, Type implementationType);

        /// <summary>
        /// Registers the <paramref name="instance"/> as the implementation of the <paramref name="serviceType"/>.
        /// </summary>
        /// <param name="serviceType"> The type of the service. </param>
        /// <param name="instance"> The instance implementing the service. </param>
        void RegisterService(Type serviceType, object instance);
    }
}
