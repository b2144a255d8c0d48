/*
 * Sends a person's relationships and friendships to a caller-supplied insert function, one row per
 * related person who is also in the supplied person list. UpdateRelatives and UpdateFriends each
 * stop at the first row the function rejects and then report false; rows written before that point
 * stay written.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.framework.common.logging;

namespace com.mivenia.core.relationship
{
    /// <summary>
    /// Writes a person's relatives and friends to the picture database, each through one insert
    /// call; only persons that are exported as well are written.
    /// </summary>
    public class Update
    {
        /// <summary>
        /// Must return 0 on success, because Insert treats any other value as a failure. The five
        /// trailing int parameters always arrive as 0 or 1, converted from bools in Insert.
        /// </summary>
        public delegate int InsertAction(string vorNameEgo, string nameEgo, string vorNameVerwandter, string nameVerwandter, string verwandschaftsRolle, string roleKey, int consanguine, int roleDegree, int roleStep, int roleHalf, int roleEx);

        private static readonly ILog Logger = LogManager.GetLogger(typeof(Update));

        private readonly Person _person;
        private readonly List<IPerson> _allPersons;
        private readonly InsertAction _insert;

        public Update(Person person, List<IPerson> allPersons, InsertAction insert)
        {
            _person = person;
            _allPersons = allPersons;
            _insert = insert;
        }

        public bool UpdateRelatives()
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (var relationship in _person.Relationships)
                {
                    var relative = relationship.Relative;
                    var role = relationship.Role;
                    // Relatives missing from _allPersons (List.Contains, so matched by Equals) are
                    // skipped rather than counted as failures. The role text is the role's
                    // nominative form for the relative's Geschlecht.
                    if (_allPersons.Contains(relative) && !Insert(relative, role.Nominativ(relative.Geschlecht), role.Key, role.Consanguine, role.Degree, role.Step, role.Half, role.Ex))
                        return false;
                }
                return true;
            }
        }

        public bool UpdateFriends()
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (var friend in _person.Freunde)
                {
                    // Any gender other than Female, including an unknown one, gets "Freund".
                    var rolle = friend.Geschlecht == Gender.Female ? "Freundin" : "Freund";
                    // Friends always go in with RoleKeyOther, degree 0 and every flag cleared.
                    if (_allPersons.Contains(friend) && !Insert(friend, rolle, RoleOfRelationship.RoleKeyOther, false, 0, false, false, false))
                        return false;
                }
                return true;
            }
        }

        private bool Insert(IPerson relative, string rolle, string roleKey, bool consanguine, int degree, bool step, bool half, bool ex)
        {
            // The ego names come from _person and the other names from the argument, each as
            // Rufname plus Nachname. Each bool becomes 1 or 0.
            if (_insert(_person.Rufname, _person.Nachname, relative.Rufname, relative.Nachname, rolle, roleKey, consanguine ? 1 : 0, degree, step ? 1 : 0, half ? 1 : 0, ex ? 1 : 0) == 0)
                return true;
            Logger.ErrorFormat("Fehler beim Schreiben der Beziehung {0} von Person:{1}{2}", rolle, _person.Rufname, _person.Nachname);
            return false;
        }
    }
}
