using com.mivenia.framework.authorization.permission.evaluation;

namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// Loads <see cref="PermissionCategory"/> from somewhere (e.g. permission.xml file) and builds from it.
    /// </summary>
    public interface IPermissionProvider
    {
        /// <summary>
        /// Loads permission from somewhere and builds from it.
        /// </summary>
        void Construct(IPermissionBuilder builder);

        /// <summary>
        ///  ask the provider whether the permission has been changed (e.g. permission.xml file being modified).
        /// </summary>
        /// <returns>true if the permission has been changed..</returns>
        bool HasChanged();
    }
}
