/*
 * Adapts a Unity container to the CommonServiceLocator base class, forwarding single lookups with
 * their key to Resolve and collection lookups to ResolveAll.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Unity;

namespace IXRANEX.Lab
{
    public class ServiceLocatorProvider : ServiceLocatorImplBase
    {
        private readonly IUnityContainer _unityContainer;
        public ServiceLocatorProvider(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _unityContainer.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Unity's ResolveAll returns only named registrations, so an unnamed default
            // registration is left out.
            return _unityContainer.ResolveAll(serviceType);
        }
    }
}
