using System.Resources;
using System.Reflection;

namespace com.mivenia.family.ressource
{
	/// <summary>
	/// Die Klasse verwaltet den Zugriff auf die Ressourcen, die in der
	/// ausführenden Assembly zu finden sind.
	/// Es ist zu beachten, dass der gesamte Namespace-Pfad hier anzugeben ist.
	/// </summary>	
	public class ResourceProvider
	{
		/// <summary>
		/// Gibt den Ressourcen Manager für das übergebene Ressourcen Package.
		/// </summary>
		/// <param name="assemblyName">Der Namespace-Pfad der Ressourcen.</param>
		/// <param name="packageName">Das Package, aus dem die Ressourcen gelesen werden.</param>
		/// <returns>Der ResourceManager für den Parameter packageName</returns>
		public  System.Resources.ResourceManager GetResourceManagerForPackage(string assemblyName, string packageName )
		{
			// Resources are read only from the assembly that holds this class, so packages
			// embedded elsewhere are not found.
			Assembly a = Assembly.GetExecutingAssembly();
			// Only the German packages are shipped: a language without its own package reads the German one.
			if (a.GetManifestResourceInfo(assemblyName + "." + packageName + ".resources") == null)
				packageName = "de" + packageName.Substring(packageName.IndexOf('_'));

			//Es ist der gesamte Namespace-Pfad ohne Dateinamenserweiterung zu setzen.
			// A package holds one entry for keys that differ only in letter case, so the lookup ignores case.
			return new System.Resources.ResourceManager(assemblyName + "." + packageName  ,a) { IgnoreCase = true };
		}
	}
}
