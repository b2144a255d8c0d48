namespace com.mivenia.family.dialog.konstanten{public class DallaNorCommandNames{}}
