using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace IXRANEX.Plugins
{
    public static class PluginLoader
    {
        /// <summary>
        /// The non-abstract types in the assemblies of the application's folder that can be
        /// assigned to <paramref name="baseType"/> and carry <paramref name="attributeType"/>.
        /// Files that are not loadable .NET assemblies are passed over.
        /// </summary>
        public static IEnumerable<Type> LoadPlugins(Type attributeType, Type baseType)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var files = Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe"));
            var types = new List<Type>();
            foreach (var file in files)
            {
                Type[] assemblyTypes;
                try
                {
                    assemblyTypes = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    assemblyTypes = ex.Types.Where(t => t != null).ToArray();
                }
                catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException || ex is FileNotFoundException)
                {
                    continue;
                }
                types.AddRange(assemblyTypes.Where(t => !t.IsAbstract && baseType.IsAssignableFrom(t) && t.IsDefined(attributeType, false)));
            }
            return types;
        }
    }
}
