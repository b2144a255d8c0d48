/*
 * Lists the public classes found in one assembly and in the assemblies it references directly. It
 * keeps those whose namespace begins with a given prefix and returns them as sorted full names.
 */
namespace com.mivenia.framework.common.logging
{
    using System.Collections.Generic;
    using System.Reflection;

    public class NamespaceInformation
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(NamespaceInformation));

        /// <summary>
        /// alle klassen im normalform vom einem gegebenen Assembly (Top-Assembly) und deren referenzierten Assemblies, die im Namespace <paramref name="nameSpace"/> enthalten sind
        /// </summary>
        /// <param name="nameSpace">namespace</param>
        /// <param name="topAssembly">assembly</param>
        /// <returns>Namenliste</returns>
        public static IEnumerable<string> GetAllClasses(string nameSpace, Assembly topAssembly)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only direct references are loaded; the assemblies those reference in turn are
                // not searched.
                var dependedAssemblyNames = topAssembly.GetReferencedAssemblies();

                var assemblyList = new List<Assembly>();
                foreach (var depAssemblyName in dependedAssemblyNames)
                    assemblyList.Add(Assembly.Load(depAssemblyName));

                // aktuelles mit einschließen..
                assemblyList.Add(topAssembly);

                var returnList = new List<string>();
                // The namespace test is a case-insensitive prefix match, so "A.B" also takes a
                // class in "A.BC.X", and an empty prefix takes every class that has a namespace.
                // Nested types are not IsPublic and are left out.
                foreach (var actAssembly in assemblyList)
                    foreach (var aType in actAssembly.GetTypes())
                        if (aType.Namespace != null
                            && aType.Namespace.StartsWith(nameSpace, System.StringComparison.OrdinalIgnoreCase)
                            && aType.IsPublic && aType.IsClass)
                            returnList.Add(aType.Namespace + "." + aType.Name);

                // Sorted with the default string comparer, so the order follows the current
                // culture.
                returnList.Sort();

                return returnList;
            }
        }
    }
}
