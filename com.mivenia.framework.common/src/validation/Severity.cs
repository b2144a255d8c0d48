/*
 * Declares validation severity levels, converted through SeverityTypeConverter, with many alias
 * names in varied spellings that all map onto the four base values.
 */
using System.ComponentModel;

namespace com.mivenia.framework.common.validation
{
    [TypeConverter(typeof(SeverityTypeConverter))]
    public enum Severity
    {
        None,
        Information,
        Warning,
        Error,
        Info = Information,
        Status = Information,
        /// <summary>
        /// Severe maps to Warning, not to Error.
        /// </summary>
        Severe = Warning,
        Ok = None,
        OK = None,
        ok = None,
        NONE = None,
        INFO = Information,
        info = Information,
        Warn = Warning,
        WARNING = Warning,
        warning = Warning,
        ERROR = Error,
        fatal = Error
    }
}
