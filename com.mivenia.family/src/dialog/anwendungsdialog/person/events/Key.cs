/*
 * Collects the resource keys the add-event dialog passes to the resource manager. Each constant's
 * value is spelled exactly like its name, so code and resource file share one spelling. A lookup
 * matches only on that string, so a value that differs from its resource entry is noticed only at
 * run time, when the text is fetched. Renaming a constant in code alone leaves the lookup
 * unchanged. Changing a value needs the same change in every resource file.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.person.events
{
    /// <summary>
    /// Resource keys of the add-event dialog; each value is the key the resource manager looks up.
    /// </summary>
    internal static class Key
    {
        /// <summary>
        /// The keys are kept in alphabetical order. A new key goes in its sorted place, with its
        /// value spelled like its name.
        /// </summary>
        public const string ABBRECHEN = "ABBRECHEN";
        public const string ALLGEMEINES_EREIGNIS = "ALLGEMEINES_EREIGNIS";
        public const string AUSLANDSAUFENTHALT = "AUSLANDSAUFENTHALT";
        public const string BEI = "BEI";
        public const string BEIDIGUNG = "BEIDIGUNG";
        public const string BENUTZERDEFINIERTESEREIGNIS = "BENUTZERDEFINIERTESEREIGNIS";
        public const string BESONDERES_EREIGNIS = "BESONDERES_EREIGNIS";
        public const string BESONDERES_EREIGNIS_HINZUFUEGEN = "BESONDERES_EREIGNIS_HINZUFUEGEN";
        public const string BESTATTUNG = "BESTATTUNG";
        public const string BILDUNGSABSCHLUSS = "BILDUNGSABSCHLUSS";
        public const string BISHERIGE_PARTNER = "BISHERIGE_PARTNER";
        /// <summary>
        /// The value is the single letter, like the name. Its resource entry must use the same
        /// one-letter key.
        /// </summary>
        public const string C = "C";
        public const string DATUM = "DATUM";
        public const string DATUM_UNGUELTIG = "DATUM_UNGUELTIG";
        public const string EINAESCHERUNG = "EINAESCHERUNG";
        public const string EREIGNIS = "EREIGNIS";
        public const string EREIGNISBEZEICHNUNG_ANGEBEN = "EREIGNISBEZEICHNUNG_ANGEBEN";
        public const string EXHUMIERUNG = "EXHUMIERUNG";
        public const string HAUPT_NEBENWOHNSITZ_UMZUG = "HAUPT_NEBENWOHNSITZ_UMZUG";
        public const string HEIRAT = "HEIRAT";
        /// <summary>
        /// The HTDESC_ keys form their own prefix group next to the plain keys of the same words.
        /// For example, HTDESC_ORT and ORT are separate entries.
        /// </summary>
        public const string HTDESC_ABBRUCH = "HTDESC_ABBRUCH";
        public const string HTDESC_BETREFFENDERMENSCH = "HTDESC_BETREFFENDERMENSCH";
        public const string HTDESC_EREIGNIS = "HTDESC_EREIGNIS";
        public const string HTDESC_EREIGNISDATUM = "HTDESC_EREIGNISDATUM";
        public const string HTDESC_EREIGNISTYP = "HTDESC_EREIGNISTYP";
        public const string HTDESC_EREIGNIS_HINZUFUEGEN = "HTDESC_EREIGNIS_HINZUFUEGEN";
        public const string HTDESC_ORT = "HTDESC_ORT";
        public const string HTDESC_ZUSATZTEXT = "HTDESC_ZUSATZTEXT";
        public const string LEDIGE = "LEDIGE";
        public const string NEUEN_PARTNER_AUSWAEHLEN = "NEUEN_PARTNER_AUSWAEHLEN";
        public const string NEUER_PARTNER = "NEUER_PARTNER";
        public const string OK = "OK";
        public const string ORT = "ORT";
        public const string ORT_ODER_DATUM_ANGEBEN = "ORT_ODER_DATUM_ANGEBEN";
        public const string PARTNER = "PARTNER";
        /// <summary>
        /// PARTNER2 is its own key, separate from PARTNER. The two can therefore carry different
        /// texts in the resource file.
        /// </summary>
        public const string PARTNER2 = "PARTNER2";
        public const string PARTNERSCHAFT = "PARTNERSCHAFT";
        public const string PARTNER_EREIGNISSE = "PARTNER_EREIGNISSE";
        public const string PERSON_AUSWAEHLEN = "PERSON_AUSWAEHLEN";
        public const string PERSON_EREIGNIS_NUR_EINMALIG = "PERSON_EREIGNIS_NUR_EINMALIG";
        public const string SCHEIDUNG = "SCHEIDUNG";
        public const string STUFE_ANGEBEN = "STUFE_ANGEBEN";
        public const string TRENNUNG = "TRENNUNG";
        public const string VERLOBUNG = "VERLOBUNG";
        public const string WEITERZUG = "WEITERZUG";
        public const string WOHNORT_UMZUG = "WOHNORT_UMZUG";
        public const string ZUSATZTEXT = "ZUSATZTEXT";
    }
}
