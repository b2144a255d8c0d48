/*
 * Counts submitters, individuals and families for a GEDCOM export and formats ids from the counts;
 * each counter starts at 0 and is raised before use, so the first id handed out is 1.
 */
using System.Text.RegularExpressions;

namespace com.mivenia.family.service.gedcom.export
{
    public class IdFactory
    {
        private int submitterCounter;
        private int individualCounter;
        private int familyCounter;
        
        public string NextSubmitter()
        {
            submitterCounter++;
            return CurrentSubmitter();
        }

        public string CurrentSubmitter()
        {
            return string.Format("\"Beth\" Submitter{0}", submitterCounter);
        }
        
        public int NextIndividualId()
        {
            individualCounter++;
            return individualCounter;
        }

        public int NextFamilyId()
        {
            familyCounter++;
            return familyCounter;
        }

        public string IndividualIdOf(int id)
        {
            return string.Format("@A{0}@", id);
        }

        public string FamilyIdOf(int id)
        {
            return string.Format("@F{0}@", id);
        }

        public int? IndividualIdOf(string s)
        {
            // Only an exact "@A", digits, "@" string matches; null is read as empty, so it yields
            // null rather than throwing.
            var match = Regex.Match(s ?? string.Empty, @"^@A(\d+)@$");
            if (match.Success)
            {
                // int.MaxValue is refused so that the number + 1 below cannot overflow.
                if (int.TryParse(match.Groups[1].Value, out var number) && number < int.MaxValue)
                {
                    var nextAvailableIndividualId = number;
                    // Raises the counter past a parsed id: with the counter at 3, reading "@A5@"
                    // sets it to 6, and the next NextIndividualId then returns 7.
                    if (nextAvailableIndividualId >= individualCounter)
                    {
                        individualCounter = nextAvailableIndividualId + 1;
                    }
                    return nextAvailableIndividualId;
                }
            }
            return null;
        }
    }
}
