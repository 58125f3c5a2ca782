// Stand-in for the IDE's tools API (Elrevia.Studio.ToolsAPI): the IDE is a host program that can't be had,
// so this holds only what the plug-ins call. The host's part, offering its services, is done by whoever
// stands in for the IDE (an example or a test) through AddService.
using System;
using System.Collections.Generic;

namespace Elrevia.Studio.ToolsAPI
{
    public static class ElreviaIDE
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static object GetService(Type serviceType)
        {
            object service;
            return services.TryGetValue(serviceType, out service) ? service : null;
        }

        public static void AddService(Type serviceType, object service)
        {
            services[serviceType] = service;
        }
    }
}
