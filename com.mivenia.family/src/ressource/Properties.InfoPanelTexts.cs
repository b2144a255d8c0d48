// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.Properties
{
    internal static class InfoPanelTexts
    {
        internal static string DialogBack => "Zurück zum vorigen Dialog";
        internal static string DialogForward => "Weiter zum nächsten Dialog";
        internal static string DialogHistory => "Dialog aus dem Verlauf";
        internal static string PersonBack => "Zurück zu {0}";
        internal static string PersonForward => "Weiter zu {0}";
        internal static string PersonBackOrForward => "Zurück oder weiter zu {0}";
        internal static string PersonHistory => "Verlauf von {0}";
        internal static string PersonHistorySelection => "Aus dem Verlauf gewählt: {0}";
    }
}
