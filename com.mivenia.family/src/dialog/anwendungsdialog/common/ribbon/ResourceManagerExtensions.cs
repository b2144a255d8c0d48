using System.Globalization;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.common.ribbon
{
    /// <summary>
    /// The ribbon's labels are numbered; the number is the resource key.
    /// </summary>
    internal static class ResourceManagerExtensions
    {
        public static string GetLabel(this IResourceManager resourceManager, int resourceId)
        {
            return resourceManager.GetLabel(resourceId.ToString(CultureInfo.InvariantCulture));
        }
    }
}
