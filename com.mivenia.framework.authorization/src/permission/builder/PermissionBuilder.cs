using System.Collections.Generic;
using System.Xml.Schema;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.authorization.permission.builder
{
    /// <summary>
    /// Provides methods to build <see cref="PermissionCategory"/> and its children via calling callback methods.
    /// </summary>
    public class PermissionBuilder : IPermissionBuilder
    {
        /// <summary>
        /// Per-class logger used for tracer scopes.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger( typeof( PermissionBuilder ) );

        /// <summary>
        /// name/<see cref="PermissionCategory"/> pairs.
        /// </summary>
        private readonly IDictionary<string, PermissionCategory> _categories =
            new Dictionary<string, PermissionCategory>();

        /// <summary>
        /// Keys are lowercased, trimmed category names. Lookups with other casing or padding will
        /// miss.
        /// </summary>
        public IDictionary<string, PermissionCategory> Categories
        {
            get { return _categories; }
        }

        /// <summary>
        /// Builds a new <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="accessModes">valid access modes.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        public void BuildPermissionCategory( string category, string[] accessModes )
        {
            using( LogManager.GetTracer( Logger ) )
            {
                // Names are normalized before the duplicate check, so "Sales" and " sales" count
                // as the same category.
                category = category.ToLower().Trim();
                // Lowercases and trims the caller's array in place.
                ToLower( accessModes );
                var cate = new PermissionCategory( category );
                cate.ValidAccessModes = new AccessIdentifier( accessModes );
                // The duplicate check runs after the access identifier is built, so an invalid
                // mode list fails first. On a duplicate, the existing category is kept unchanged.
                if( _categories.ContainsKey( category ) )
                {
                    throw AuthorizationException.DuplicateCategory( category );
                }
                _categories.Add( category, cate );
            }
        }

        /// <summary>
        /// Builds a new <see cref="RoleDefinition"/> in a <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        public void BuildRoleDefinition( string category, string role )
        {
            using( LogManager.GetTracer( Logger ) )
            {
                // Normalized the same way as in BuildPermissionCategory, so lookups agree.
                category = category.ToLower().Trim();
                role = role.ToLower().Trim();

                PermissionCategory categoryDefinition;
                if( !_categories.TryGetValue( category, out categoryDefinition ) )
                {
                    throw AuthorizationException.CategoryNotFound( category );
                }
                // How a second role with the same name is handled is left to AddRoleDefinition.
                categoryDefinition.AddRoleDefinition( new RoleDefinition( role ) );
            }
        }

        /// <summary>
        /// Builds a new <see cref="DeniedPermission"/> in a <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        /// <param name="resourceItems">items of a resource.</param>
        /// <param name="accessModes">access modes.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        public void BuildDeniedPermission( string category, string role, string[] resourceItems, string[] accessModes )
        {
            using( LogManager.GetTracer( Logger ) )
            {
                BuildPermission( false, category, role, resourceItems, accessModes );
            }
        }

        /// <summary>
        /// Builds a new <see cref="GrantedPermission"/> in a <see cref="PermissionCategory"/>.
        /// </summary>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        /// <param name="resourceItems">items of a resource.</param>
        /// <param name="accessModes">access modes.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        public void BuildGrantedPermission( string category, string role, string[] resourceItems, string[] accessModes )
        {
            using( LogManager.GetTracer( Logger ) )
            {
                BuildPermission( true, category, role, resourceItems, accessModes );
            }
        }

        /// <summary>
        /// Converts to all letters in the strings to lower case.
        /// </summary>
        /// <param name="stringList">list of strings to convert.</param>
        private static void ToLower( IList<string> stringList )
        {
            for( var i = 0; i < stringList.Count; i++ )
            {
                // Writes back into the caller's array, so callers see their resource items and
                // modes lowercased and trimmed. A null entry throws here.
                stringList[i] = stringList[i].ToLower().Trim();
            }
        }

        /// <summary>
        /// Builds a permission as "granted" or "denied", thus private.
        /// </summary>
        /// <param name="isGranted">whether building a "granted" or "denied" permission.</param>
        /// <param name="category">category name.</param>
        /// <param name="role">role name.</param>
        /// <param name="resourceItems">items of a resource.</param>
        /// <param name="accessModes">access modes.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        private void BuildPermission( bool isGranted, string category, string role, string[] resourceItems,
                                      string[] accessModes )
        {
            using( LogManager.GetTracer( Logger ) )
            {
                category = category.ToLower().Trim();
                role = role.ToLower().Trim();
                ToLower( resourceItems );
                ToLower( accessModes );

                PermissionCategory cate;
                if( !_categories.TryGetValue( category, out cate ) )
                {
                    throw AuthorizationException.CategoryNotFound( category );
                }
                // A permission may name a role before it is declared; the role is then created on
                // first use. The normalized names are passed, so normalizing again is harmless.
                if( !cate.HasRoleDefinition( role ) )
                {
                    // if the role hasn't been defined, define it.
                    BuildRoleDefinition( category, role );
                }
                var roleDef = cate.GetRoleDefinition( role );
                var accessId = new AccessIdentifier( accessModes );
                // Access modes must fall within the category's declared valid modes, or the
                // permission is rejected and nothing is added.
                if( !cate.IsValidAccessMode( accessId ) )
                {
                    throw AuthorizationException.InvalidAccessMode( category, accessId.ToString() );
                }
                // Built after the access check, so a permission with an invalid resource id also
                // adds nothing, though a role created above stays.
                var resourceId = new ResourceIdentifier( resourceItems );
                if( isGranted )
                {
                    roleDef.AddGrantedPermission( new GrantedPermission( resourceId, accessId ) );
                }
                else
                {
                    roleDef.AddDeniedPermission( new DeniedPermission( resourceId, accessId ) );
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="PermissionBuilder"/> in string.
        /// </summary>
        /// <returns>the <see cref="PermissionBuilder"/> in string.</returns>
        public override string ToString()
        {
            using( LogManager.GetTracer( Logger ) )
            {
                // Output gives one line per category, as key then the category's own string form.
                var result = "PermissionBuilder.Result = ";
                foreach( var entry in _categories )
                {
                    result += "\r\n[" + entry.Key + "] --> " + entry.Value;
                }
                return result;
            }
        }
    }
}
