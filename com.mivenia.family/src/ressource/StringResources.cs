// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family
{
    public static class StringResources
    {
        public static string MSGIllegalArgument => "Das ist keine Familiendatei.";
        public static string MsgIllegalFunctionParameters => "Der Pfad der Familiendatei ist ungültig.";
        public static string MsgCoordinateHullDisplay => "{0} (Bereich {1} bis {2})";
        public static string MsgPreciseCoordinateDisplay => "{0}";
    }
}
