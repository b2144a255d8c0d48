using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Runs an action only for a person of the named sex; a person of unknown sex runs neither.
    /// </summary>
    internal static class PersonGenderExtensions
    {
        public static void getIfMale(this IPerson person, Action action)
        {
            if (person.Geschlecht == Gender.Male) action();
        }

        public static void getIfFemale(this IPerson person, Action action)
        {
            if (person.Geschlecht == Gender.Female) action();
        }
    }
}
