/*
 * Writes an object to a newly created or truncated file as XML, using the serializer for T that
 * the factory caches, with no extra types.
 */
using System.IO;

namespace IXRANEX.Serialization
{
    /// <summary>
    /// Writes settings as XML files.
    /// </summary>
    public static class SettingsIO<T>
    {
        public static void Save(T obj, string filename)
        {
            using (var stream = File.Create(filename))
            {
                VMXmlSerializerFactory.GetXmlSerializer(typeof(T), null).Serialize(stream, obj);
            }
        }
    }
}
