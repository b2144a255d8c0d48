/*
 * Writes a person's name as a GEDCOM NAME line at level 1, followed by GIVN, SURN and NICK lines
 * at level 2, each written only when its value is not empty.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.gedcom.export
{
    internal class NameExport
    {
        private readonly GedcomExporter Ged;

        public NameExport(GedcomExporter gedcomExporter)
        {
            Ged = gedcomExporter;
        }

        public void Export(IPerson person)
        {
            Ged.ExportLine(1, "NAME", FullName(person));

            var givenNames = GivenName(person);
            if (!string.IsNullOrEmpty(givenNames))
            {
                Ged.ExportLine(2, "GIVN", givenNames);
            }

            var surname = Surname(person);
            if (!string.IsNullOrEmpty(surname))
            {
                Ged.ExportLine(2, "SURN", surname);
            }

            var nickname = person.Spitzname;
            if (!string.IsNullOrEmpty(nickname))
            {
                Ged.ExportLine(2, "NICK", nickname);
            }
        }

        private string FullName(IPerson person)
        {
            var givenName = GivenName(person);
            var surname = Surname(person);

            if (!string.IsNullOrEmpty(givenName))
            {
                // Given names "Anna Maria" with surname "Meier" give "Anna Maria /Meier/"; an
                // empty surname still keeps the slashes, as "Anna Maria //".
                return string.Format("{0} /{1}/", givenName, surname);
            }

            // Without given names the result is the surname between slashes, for example
            // "/Meier/".
            return string.Format("/{0}/", surname);
        }

        private string GivenName(IPerson person)
        {
            // The given names are joined with single spaces; an empty list gives an empty string,
            // so no GIVN line is written.
            return string.Join(" ", person.ListeVornamen.ToArray());
        }

        private string Surname(IPerson person)
        {
            var surname = person.Nachname;
            // A surname beginning with "*" is handled like a missing one, so it appears neither in
            // the NAME value nor as a SURN line.
            if (string.IsNullOrEmpty(surname) || surname.StartsWith("*"))
            {
                return string.Empty;
            }

            return surname;
        }
    }
}
