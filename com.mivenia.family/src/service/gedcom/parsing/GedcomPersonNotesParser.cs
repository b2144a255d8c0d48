/*
 * Appends a person's notes to that person's Note text, one note per line, keeping any note already
 * there.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.gedcom.export;
using com.mivenia.gedcom.structures;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomPersonNotesParser : GedcomParser
    {
        private readonly IPersonData _person;

        public GedcomPersonNotesParser(IPersonData person, GedcomParser parent) : base(parent)
        {
            _person = person;
        }

        public void Parse(IEnumerable<GedcomNoteStructure> notes)
        {
            foreach (var note in notes)
            {
                var noteText = note.Text;
                AddNote(noteText);

                // Inline text is added before the referenced note record's data; a reference that
                // matches no note record is ignored.
                if (!string.IsNullOrEmpty(note.XRefId))
                {
                    var noteRecord = Document.SelectNoteRecord(note.XRefId);
                    if (noteRecord != null)
                    {
                        AddNote(noteRecord.Data);
                    }
                }
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only text adds nothing. Other text is trimmed and added after
        /// the existing note with the platform line separator. For example, Note "A" plus "  B "
        /// gives "A", a line break, then "B".
        /// </summary>
        private void AddNote(string note)
        {
            string trimmedNote;
            if (note == null)
            {
                trimmedNote = string.Empty;
            }
            else
            {
                trimmedNote = note.Trim();
            }

            if (string.IsNullOrEmpty(trimmedNote))
            {
                return;
            }

            _person.Note = string.IsNullOrEmpty(_person.Note) ? trimmedNote : $"{_person.Note}{Constants.LineFeed}{trimmedNote}";
        }
    }
}
