using System;
using System.Collections.Generic;
using System.IO;

using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.authorization.permission.provider;
using com.mivenia.framework.authorization.role;
using com.mivenia.framework.common;

namespace com.mivenia.family.service
{
	/// <summary>
	/// Service um die aktuelle Rolle des Users zu verwalten und die Berechtigung im aktuellen Kontext abzufragen.
	/// </summary>
	public class DallaNorAuthorizationService : IDallaNorAuthorizationService
	{
		#region categories, KONSTANTS

		/// <summary>
		/// Categories and access modes form the keys of the permission configuration and of the
		/// cache below; their spelling must match the config files.
		/// </summary>
		private const string cnStatus = "Status";
		private const string cnDialog = "Dialog";
		private const string cnMenu = "Menu";
		private const string cnControl = "Control";
		private const string cnUseCase = "UseCase";

		private const string cnExecute = "execute";
		private const string cnVisible = "visible";
		private const string cnEnabled = "enabled";

        #endregion categories

		#region authorization context

		private readonly IAuthorizationService authorization;
		/// <summary>
		/// Cache of answers keyed by category, resource and access modes; cleared on role change
		/// and when the authorization service reports a timeout.
		/// </summary>
		private readonly IDictionary<string, bool>permissionsDict = new Dictionary<string, bool>();
		private string? roleName;

        /// <summary>
        /// Die Rolle wurde verändert
        /// </summary>
        public event EventHandler? AuthorizationChanged;

        /// <summary>
        /// initialisiert die Instanz mit der gewünschten Implementierung
        /// des <see cref="IAuthorizationService "/>-Interfaces.
        /// </summary>
        /// <param name="authorization">
        /// Instanz, die die eigentliche Implementierung der Authorisierungslogik übernimmt.
        /// </param>
        public DallaNorAuthorizationService(IAuthorizationService authorization)
		{
			this.authorization = authorization;
		}

        /// <summary>
        /// Initialisiert die Instanz mit der voreingestellten <see cref="IAuthorizationService "/>-Instanz.
        /// </summary>
        public DallaNorAuthorizationService()
        {
            var authorization = new AuthorizationService();
			// Role and permission files are read from an Authorization folder next to the
			// application's parent folder.
			IRoleProvider roleProvider = new XmlRoleProvider(Path.Combine(Io.ApplicationPath, "..", "Authorization", "roleMappings.config"),
                Path.Combine(Io.ApplicationPath, "..", "Authorization", "Roles.config"));
			IPermissionProvider permissionProvider = new XmlPermissionProvider(
				Path.Combine(Io.ApplicationPath, "..", "Authorization", "resourceMappings.config"),
				Path.Combine(Io.ApplicationPath, "..", "Authorization", "accessConfig.config"));


            // Roles and permissions both time out after one hour, which also empties the cache in
            // IsAllowed.
            authorization.Configure(roleProvider, permissionProvider, new TimeSpan(1, 0, 0), new TimeSpan(1, 0, 0));
			this.authorization = authorization;
		}

        /// <summary>
        /// Rolle des aktuell angemeldeten Nutzers.
        /// </summary>
        public string? CurrentUserRole
		{
			get
			{
				return roleName;
			}
			set
			{
				// A first assignment before any evaluation counts as the login: no cache reset and
				// no event, since nothing was evaluated for an earlier role.
				var firstSet = roleName == null && permissionsDict.Count == 0;
				roleName = value;
				if (!firstSet)
				{
					// Answers cached for the previous role must not apply to the new one.
					permissionsDict.Clear();
					if (AuthorizationChanged != null)
					{
						AuthorizationChanged.Invoke(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Fragt ab, ob die aktuelle Rolle zur Ausführung des gewünschten Zustandsübergangen berechtigt ist.
		/// </summary>
		/// <param name="stateName">
		/// Name des gewünschten Zustandsübergangs.
		/// </param>
		/// <returns>
		/// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
		/// ansonsten <see langword="false"/>.
		/// </returns>
		public bool IsTransistionAllowed(string stateName)
		{
			return IsAllowed(cnStatus, stateName, new string[] { cnExecute });
		}

		/// <summary>
		/// Fragt ab, ob die aktuelle Rolle zur sichtbaren Anzeige des gewüschten Dialogs berechtigt ist.
		/// </summary>
		/// <param name="dialogName">
		/// Name des Dialogs.
		/// </param>
		/// <returns>
		/// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
		/// ansonsten <see langword="false"/>.
		/// </returns>
		public bool IsDialogVisible(string dialogName)
		{
			return IsAllowed(cnDialog, dialogName, new string[] { cnVisible });
		}

        /// <summary>
        /// Fragt ab, ob die aktuelle Rolle zur Anzeige eines gewünschten Eingabefelds
        /// berechtigt ist.
        /// </summary>
        /// <param name="controlName">
        /// Ein-/Ausgabefeld, für das die Berechtigung geprüft werden soll.
        /// </param>
        /// <returns>
        /// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
        /// ansonsten <see langword="false"/>.
        /// </returns>
        public bool IsControlVisible(string controlName)
		{
			return IsAllowed(cnControl, controlName, new string[] { cnVisible });
		}

        /// <summary>
        /// Fragt ab, ob die aktuelle Rolle zur Anzeige eines gewünschten Eingabefelds
        /// berechtigt ist.
        /// </summary>
        /// <param name="controlName">
        /// Ein-/Ausgabefeld, für das die Berechtigung geprüft werden soll.
        /// </param>
        /// <returns>
        /// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
        /// ansonsten <see langword="false"/>.
        /// </returns>
        public bool IsControlEnabled(string controlName)
		{
			return IsAllowed(cnControl, controlName, new string[] { cnEnabled });
		}

        /// <summary>
        /// Fragt ab, ob die aktuelle Rolle zur Anzeige eines gewünschten Menüs
        /// berechtigt ist.
        /// </summary>
        /// <param name="menuItemKey">
        /// Key des Menu-Items,
        /// </param>
        /// <returns>
        /// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
        /// ansonsten <see langword="false"/>.
        /// </returns>
        public bool IsMenuEnabled(string menuItemKey)
        {
            return IsAllowed(cnMenu, menuItemKey, new string[] { cnEnabled });
        }

        /// <summary>
        /// Fragt ab, ob die aktuelle Rolle zur Anzeige eines gewünschten Menüs
        /// berechtigt ist.
        /// </summary>
        /// <param name="menuItemKey">
        /// Key des Menu-Items,
        /// </param>
        /// <returns>
        /// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
        /// ansonsten <see langword="false"/>.
        /// </returns>
        public bool IsMenuVisible(string menuItemKey)
		{
			return IsAllowed(cnMenu, menuItemKey, new string[] { cnVisible });
		}

        /// <summary>
        /// Fragt ab, ob die aktuelle Rolle zum Ausführen des gewünschten Use-Cases berechtigt ist.
        /// </summary>
        /// <param name="usecaseName">
        /// Name des gewünschten Use-Cases.
        /// </param>
        /// <returns>
        /// <see langword="true"/>, wenn der aktuelle Nutzer die Berechtigung besitzt,
        /// ansonsten <see langword="false"/>.
        /// </returns>
        public bool CanExecuteUsecase(string usecaseName)
		{
			return IsAllowed(cnUseCase, usecaseName, new string[] { cnExecute });
		}

		/// <summary>
		/// Fragt die Zugriffsberechtigung für die aktuelle Rolle ab.
		/// </summary>
		/// <param name="category">
		/// Kategorie oder Ressourcenart angefordert wird.
		/// </param>
		/// <param name="resource">
		/// Ressource für die das Zugriffsrecht angefordert wird.
		/// </param>
		/// <param name="accessModes">
		/// Zu prüfende Zugriffsrechtarten.
		/// </param>
		/// <returns>
		/// <see langword="true"/>, wenn mit der aktuellen Rolle ein Zugriff auf die Ressource
		/// möglich ist, ansonsten <see langword="false"/>.
		/// </returns>
		private bool IsAllowed(string category, string resource, string[] accessModes)
		{
			// On a permission timeout the role check is skipped; either timeout empties the whole
			// cache.
			var permissionTimeout = authorization.PermissionHasTimedOut;
			if (permissionTimeout)
			{
				permissionsDict.Clear();
			}
			else
			{
				var roleTimeout = authorization.RoleHasTimedOut;
				if (roleTimeout)
				{
					permissionsDict.Clear();
				}
			}
			var accessKey = new AccessKey(category, resource, accessModes);
			// Only a cache miss asks the authorization service; the answer, true or false, is then
			// kept until the next clear.
			if (!permissionsDict.TryGetValue(accessKey.ToKey(), out var result))
			{
				// A null role is passed on unchanged; how it is judged is up to the authorization
				// service.
				result = authorization.RoleHasAccess(roleName, null, category, resource, accessModes);
				permissionsDict[accessKey.ToKey()] = result;
			}
			return result;
		}

		/// <summary>
		/// Builds the cache key; mode order matters, so "Menu|file|visible" differs from a key with
		/// modes in another order.
		/// </summary>
		private class AccessKey
		{
			private readonly string category;
			private readonly string resource;
			private readonly string[] accessModes;

			public AccessKey(string category, string resource, string[] accessModes)
			{
				this.category = category;
				this.resource = resource;
				this.accessModes = accessModes;
			}

			public string ToKey()
			{
				var keyElements = new List<string>();
				keyElements.Add(category);
				keyElements.Add(resource);
				foreach (var accessMode in accessModes)
				{
					keyElements.Add(accessMode);
				}
				// A resource containing "|" could collide with another key, so resource names
				// should avoid it.
				return string.Join("|", keyElements.ToArray());
			}
		}
		#endregion authorization context
	}
}
