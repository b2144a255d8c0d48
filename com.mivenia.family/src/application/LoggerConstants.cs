namespace com.mivenia.family.application
{
    /// <summary>
    /// Level names the program configures its loggers with.
    /// </summary>
    public static class LoggerConstants
    {
        public const string LogLevelInfoAsString = "INFO";
    }
}
