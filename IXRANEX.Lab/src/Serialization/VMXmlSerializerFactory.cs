using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IXRANEX.Serialization
{
    /// <summary>
    /// Hands out XML serializers, one for each type and set of extra types, since each new
    /// serializer with extra types builds a new assembly.
    /// </summary>
    public static class VMXmlSerializerFactory
    {
        private static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        public static XmlSerializer GetXmlSerializer(Type type, Type[] extraTypes)
        {
            extraTypes = extraTypes ?? new Type[0];
            var key = string.Join("|", new[] { type }.Concat(extraTypes).Select(t => t.AssemblyQualifiedName));
            lock (serializers)
            {
                XmlSerializer serializer;
                if (!serializers.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(type, extraTypes);
                    serializers.Add(key, serializer);
                }
                return serializer;
            }
        }
    }
}
