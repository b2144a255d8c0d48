// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.dialog.anwendungsdialog.person.list
{
    /// <summary>
    /// Constant strings with no state; many return exactly their own name, while members such as
    /// btnOkText, lblGesamtText or nurLebendePersonen return display text.
    /// </summary>
    public static class Strings
    {
        public static string Alter => "Alter";
        /// <summary>
        /// Returns the text "0", not its name.
        /// </summary>
        public static string AnzahlText => "0";
        /// <summary>
        /// Returns the name without its "Name" suffix, so it differs both from
        /// DlgSimplePersonListText and from the member's own name.
        /// </summary>
        public static string DlgSimplePersonListName => "DlgSimplePersonList";
        public static string DlgSimplePersonListText => "Personen auswählen";
        public static string FilterZuruecksetzen => "FilterZuruecksetzen";
        public static string Geburtstag => "Geburtstag";
        public static string Geschlecht => "Geschlecht";
        /// <summary>
        /// Returns a font family name, not a key.
        /// </summary>
        public static string GridFontName => "Microsoft Sans Serif";
        public static string Kind => "Kind";
        public static string Rufname => "Rufname";
        /// <summary>
        /// Returns the same value as unbekannt below; the two members differ only in case.
        /// </summary>
        public static string Unbekannt => "unbekannt";
        public static string abbrechenButtonHelp => "abbrechenButtonHelp";
        public static string btnAbbrechen => "btnAbbrechen";
        public static string btnAbbrechenText => "Abbrechen";
        public static string btnFilterAktiv => "btnFilterAktiv";
        public static string btnFilterEinblenden => "btnFilterEinblenden";
        public static string btnFilterZuruecksetzen => "btnFilterZuruecksetzen";
        public static string btnOk => "btnOk";
        /// <summary>
        /// btnOkText and btnAbbrechenText return display texts, while btnOk and btnAbbrechen return
        /// their own names.
        /// </summary>
        public static string btnOkText => "OK";
        public static string btnSelektionZuruecksetzen => "btnSelektionZuruecksetzen";
        public static string chkAlterUnbekannt => "chkAlterUnbekannt";
        public static string chkErwachsene => "chkErwachsene";
        public static string chkErwachseneText => "Erwachsene";
        public static string chkGeschlechtUnbekannt => "chkGeschlechtUnbekannt";
        public static string chkKinder => "chkKinder";
        public static string chkKinderText => "Kinder";
        public static string chkLebend => "chkLebend";
        public static string chkMaennlich => "chkMaennlich";
        public static string chkVerstorben => "chkVerstorben";
        public static string chkWeiblich => "chkWeiblich";
        public static string chkWeiblichText => "weiblich";
        public static string colBild => "colBild";
        /// <summary>
        /// Returns "Icon" rather than its name, unlike colBild above it.
        /// </summary>
        public static string colBildProperty => "Icon";
        /// <summary>
        /// colNachname and colRufname return texts, not their names; colRufname's text differs from
        /// what Rufname returns.
        /// </summary>
        public static string colNachname => "Nachname";
        public static string colRufname => "Vorname";
        public static string dataGridView => "dataGridView";
        /// <summary>
        /// erwachsen, erwachsene and kinder return their own names; chkErwachseneText and
        /// chkKinderText hold the capitalised texts.
        /// </summary>
        public static string erwachsen => "erwachsen";
        public static string erwachsene => "erwachsene";
        public static string grpFilter => "grpFilter";
        public static string grpFilterText => "Filter";
        public static string kinder => "kinder";
        public static string lblAlter => "lblAlter";
        public static string lblAnzahlAusgewaehlt => "lblAnzahlAusgewaehlt";
        public static string lblAnzahlGesamt => "lblAnzahlGesamt";
        public static string lblAusgewaehlt => "lblAusgewaehlt";
        /// <summary>
        /// lblAusgewaehltText and lblGesamtText end in a colon, unlike lblGeschlechtText and
        /// lblNachnameText.
        /// </summary>
        public static string lblAusgewaehltText => "Ausgewählt:";
        public static string lblGesamt => "lblGesamt";
        public static string lblGesamtText => "Gesamt:";
        public static string lblGeschlecht => "lblGeschlecht";
        /// <summary>
        /// Returns the same text as Geschlecht.
        /// </summary>
        public static string lblGeschlechtText => "Geschlecht";
        /// <summary>
        /// Returns "Hinweis", which is not the member's name.
        /// </summary>
        public static string lblHinweis => "Hinweis";
        public static string lblNachname => "lblNachname";
        public static string lblNachnameText => "Nachname";
        public static string lblRufname => "lblRufname";
        /// <summary>
        /// maennlich returns the spelling with "ä", while maennliche returns its own name with
        /// "ae".
        /// </summary>
        public static string maennlich => "männlich";
        public static string maennliche => "maennliche";
        public static string nachnameFilter => "nachnameFilter";
        /// <summary>
        /// Returns a display text, not its name.
        /// </summary>
        public static string nurLebendePersonen => "nur lebende Personen";
        public static string selektionZuruecksetzen => "selektionZuruecksetzen";
        public static string splitContainer => "splitContainer";
        public static string suchfilterAusblenden => "suchfilterAusblenden";
        public static string suchfilterEinblenden => "suchfilterEinblenden";
        public static string txtNachname => "txtNachname";
        public static string txtRufname => "txtRufname";
        public static string uebernehmen => "uebernehmen";
        /// <summary>
        /// Same value as Unbekannt; chkAlterUnbekannt and chkGeschlechtUnbekannt return their own
        /// names instead.
        /// </summary>
        public static string unbekannt => "unbekannt";
        public static string unbekannteGeschlechter => "unbekannteGeschlechter";
        public static string verstorben => "verstorben";
        public static string vornameFilter => "vornameFilter";
        /// <summary>
        /// weiblich returns the same text as chkWeiblichText, while weibliche returns its own name.
        /// </summary>
        public static string weiblich => "weiblich";
        public static string weibliche => "weibliche";
    }
}
