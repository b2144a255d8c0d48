namespace com.mivenia.family.dialog.konstanten{public class DallaNorEventNames{public const string Click="Click";}}
