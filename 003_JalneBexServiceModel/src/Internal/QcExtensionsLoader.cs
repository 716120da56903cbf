/*
 * Finds extension types in assemblies under an Extensions folder and returns one new instance of
 * each. LoadExtensions scans the folder itself and each of its direct subfolders, one level deep,
 * and returns an empty array when the folder is missing. GetExtensionsFromDirectory tries every
 * file as an assembly and reuses an assembly already loaded with the same full name. It yields an
 * instance of every exported QcExtension type that carries QcExtensionAttribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JalneBex.ServiceModel.Internal
{
    internal static class QcExtensionsLoader
    {
        /// <summary>
        /// Defaults to an Extensions folder beside the running executable; the path is worked out
        /// once, when the class is first used.
        /// </summary>
        private static string ExtensionsPath = $@"{Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)}\Extensions";

        public static QcExtension[] LoadExtensions(string extensionsPath = null)
        {
            var extensionList = new List<QcExtension>();

            // A null argument falls back to the default folder.
            extensionsPath = extensionsPath ?? ExtensionsPath;
            if (Directory.Exists(extensionsPath))
            {
                // посмотрим в основной директории Extensions
                extensionList.AddRange(GetExtensionsFromDirectory(extensionsPath));

                // и еще поискать в поддиректориях
                var subDirectories = Directory.EnumerateDirectories(extensionsPath);
                foreach (var subDirectory in subDirectories)
                {
                    extensionList.AddRange(GetExtensionsFromDirectory(subDirectory));
                }
            }
            return extensionList.ToArray();
        }

        private static IEnumerable<QcExtension> GetExtensionsFromDirectory(string dir)
        {
            // Every file is tried, not just .dll files. A file that isn't an assembly makes
            // GetAssemblyName throw, and the empty catch skips it, as it does any load failure.
            var files = Directory.GetFiles(dir);
            foreach (var path in files)
            {
                Assembly domAssembly = null;

                // Перебираем все файлы директории.
                try
                {
                    var asmName = AssemblyName.GetAssemblyName(path);
                    // Assemblies already loaded by full name are not loaded again; the loaded
                    // instance is scanned instead.
                    var loadedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName.Equals(asmName.FullName));
                    // Matched on the exact full name, so an assembly with a different version
                    // counts as not loaded and is loaded from this path.
                    bool shouldLoad = loadedAssembly == null;
                    domAssembly = shouldLoad ? Assembly.LoadFrom(path) : loadedAssembly;
                }
                catch
                { }

                if (domAssembly != null)
                {
                    // Расширения - экспортируемые наследники QcExtension с атрибутом QcExtensionAttribute
                    var extTypes = from type in domAssembly.GetExportedTypes()
                                   where typeof(QcExtension).IsAssignableFrom(type)
                                   where type.GetCustomAttributes(typeof(QcExtensionAttribute), false).Any()
                                   select type;

                    foreach (var extType in extTypes)
                    {
                        // Lazy: no instance is created until the caller enumerates, and
                        // LoadExtensions forces enumeration with AddRange.
                        yield return ((QcExtension)Activator.CreateInstance(extType));
                    }
                }
            }
        }
    }
}
