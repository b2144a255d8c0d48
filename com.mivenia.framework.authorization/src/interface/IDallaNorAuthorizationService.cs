using System;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.authorization.@interface
{
    /// <summary>
    /// Allow to check the permission for MIVENIA family based on roles and a permission xml definition
    /// </summary>
    public interface IDallaNorAuthorizationService : IBusinessService, IApplicationService
    {
        /// <summary>
        /// The role used by the visibility and enablement checks below.
        /// </summary>
        string CurrentUserRole { get; set; }

        /// <summary>
        /// check if a dialog is visible
        /// </summary>
        bool IsDialogVisible(string dialogName);

        /// <summary>
        /// check if a control is visible
        /// </summary>
        bool IsControlVisible(string controlName);

        /// <summary>
        /// Checks whether a control is enabled, which is separate from whether it is visible.
        /// </summary>
        bool IsControlEnabled(string controlName);

        /// <summary>
        /// check if an action is enabled
        /// </summary>
        bool IsMenuEnabled(string menuItemKey);

        /// <summary>
        /// Checks whether a menu item is visible, which is separate from whether it is enabled.
        /// </summary>
        bool IsMenuVisible(string menuItemKey);

        /// <summary>
        /// check if an usecase can be execute 
        /// </summary>
        bool CanExecuteUsecase(string usecaseName);

        /// <summary>
        /// Raised when the authorization state changes, so screens can re-evaluate visibility and
        /// enablement.
        /// </summary>
        event EventHandler AuthorizationChanged;
    }
}
