/*
 * Groups message-code string constants by area in nested classes; they are used when building
 * messages, as UnsupportedCodeException does. Each value is a word, an underscore and a four-digit
 * number, numbered from 0001 within its class.
 */
namespace com.mivenia.framework.common.messagecode
{
    public class MessageCodes
    {
        /// <summary>
        /// Inside MessageCodes this nested name hides the System namespace, so code placed here
        /// must write global::System to reach it.
        /// </summary>
        public class System
        {
            public const string SYSTEM_EXCEPTION = "System_0001";
            public const string SYSTEM_UNSUPPORTED_CODE = "System_0002";
        }

        /// <summary>
        /// Codes for configuration settings that are missing, wrongly formatted or failing.
        /// </summary>
        public class Application
        {
            public const string CONFIGURATION_SETTING_NOT_FOUND = "Application_0001";
            public const string CONFIGURATION_VALUE_WRONG_FORMAT = "Application_0002";
            public const string CONFIGURATION_FAILED = "Application_0003";
        }

        /// <summary>
        /// Only one code here, for an aborted asynchronous service.
        /// </summary>
        public class Common
        {
            public const string ASYNC_SERVICE_ABORT = "Common_0001";
        }

        /// <summary>
        /// Numbers run from 0001 to 0021 without gaps.
        /// </summary>
        public class Authorization
        {
            public const string ACCESS_ID_INVALID = "Authorization_0001";
            public const string RESOURCE_ID_INVALID = "Authorization_0002";
            public const string USER_NOT_FOUND = "BAuthorization_0003";
            public const string CATEGORY_NOT_FOUND = "Authorization_0004";
            public const string ROLE_NOT_FOUND = "Authorization_0005";
            public const string DUPLICATE_CATEGORY = "Authorization_0006";
            public const string DUPLICATE_ROLE = "Authorization_0007";
            public const string GUARD_CONNECTION_ERROR = "Authorization_0008";
            public const string GUARD_ADMIN_ERROR = "Authorization_0009";
            public const string GUARD_ENTRY_NOT_FOUND = "Authorization_0010";
            public const string GUARD_ENTRY_ALREADY_EXISTS = "Authorization_0011";
            public const string GUARD_GETTING_ROLES = "Authorization_0012";
            public const string GUARD_GETTING_MEMBERS = "Authorization_0013";
            public const string GUARD_ERROR = "Authorization_0014";
            public const string GUARD_ENTRY_NOT_UNIQUE = "Authorization_0015";
            public const string XMLFILE_MALFORMED = "Authorization_0016";
            public const string XSDFILE_INVALID = "Authorization_0017";
            public const string PERMISSION_FILE_NOT_FOUND = "Authorization_0018";
            public const string PERMISSION_FILE_IO_ERROR = "Authorization_0019";
            public const string ROLE_FILE_IO_ERROR = "Authorization_0020";
            public const string COLUMN_NOT_FOUND = "Authorization_0021";
        }
    }
}
