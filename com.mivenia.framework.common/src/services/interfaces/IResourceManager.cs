/*
 * Declares a technical service that returns labels, formatted messages and resource ids, holds the
 * current IsoCode language, and converts between IsoCode values and strings. It also raises two
 * parameterless events tied to language changes. The IsoCode enum and both delegate types are
 * declared alongside the interface.
 */
namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// The resources manager manages all language infos, labels, messages and other resources
    /// </summary>
    public interface IResourceManager : ITechnicalService
    {
        event LanguageChanged LanguageChangedEvent;

        event LanguageChangeFinished LanguageChangeFinishedEvent;

        string GetLabel(string resourceKey);

        string GetMessage(string resourceKey, params object[] parameters);

        string GetRessourceId(string label);

        IsoCode Language { get; set; }

        string IsoCode2String(IsoCode code);

        IsoCode String2IsoCode(string languageCode);

        bool Debug { get; set; }
    }

    public delegate void LanguageChanged();

    public delegate void LanguageChangeFinished();

    public enum IsoCode
    {
        En = 0,
        De = 1,
        Es = 2,
        Fr = 3,
        It = 4,
        /// <summary>
        /// These aliases share their numbers with the short names, so English, En and ENGLISH are
        /// one value and cannot be told apart at runtime.
        /// </summary>
        English = En,
        German = De,
        Spanish = Es,
        French = Fr,
        Italian = It,
        ENGLISH = En,
        GERMAN = De,
        HUNGARIAN = 5,
        POLISH = 6,
        HEBREW = 7
    }
}
