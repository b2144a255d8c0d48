/*
 * Links ego to a child by setting the child's father or mother according to ego's gender. It also
 * lists ego's children or step children from the person list that Linker supplies. After setting
 * ego as a parent, Link offers ego's current partner as the other parent through SetCounterParent.
 * SetCounterParent only fills a slot that is still empty.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.relations
{
    public class Children : ILinker
    {
        private readonly IPerson _ego;
        private readonly RoleOfRelationship _role;
        
        public Children(IPerson ego, RoleOfRelationship role)
        {
            _ego = ego;
            _role = role;
        }

        /// <summary>
        /// Step roles are never linked and return false. If the child already has a different
        /// biological parent on ego's side, the call returns true and changes nothing. For example,
        /// a male ego and a child whose father has another Id give true with no change. An ego of
        /// unknown gender skips that check and falls to the default case, which returns false.
        /// </summary>
        public bool Link(IPerson child)
        {
            if (_role.RoleAttributes.IsStep)
                return false;

            var parent = _ego.Geschlecht == Gender.Male ? child.BiologicalFather : child.BiologicalMother;
            if (_ego.Geschlecht != Gender.Unknown && parent != null && parent.Id != _ego.Id)
                return true;

            switch (_ego.Geschlecht)
            {
                case Gender.Male:
                    return child.SetFather(_ego) && SetCounterParent(child, _ego.CurrentPartner);
                case Gender.Female:
                    return child.SetMother(_ego) && SetCounterParent(child, _ego.CurrentPartner);
                default:
                    return false;
            }
        }

        public IEnumerable<IPerson> Lookup()
        {
            // Step children are those whose father or mother is ego's current partner and who
            // are not ego's own children; with no partner the result is empty.
            return _role.RoleAttributes.IsStep
                ? Linker.GetAllPersons().Where(p => _ego.CurrentPartner != null &&
                    (_ego.CurrentPartner.Id == p.FatherId || _ego.CurrentPartner.Id == p.MotherId) &&
                    p.FatherId != _ego.Id && p.MotherId != _ego.Id)
                : Linker.GetAllPersons().Where(p => p.FatherId == _ego.Id || p.MotherId == _ego.Id);
        }

        /// <summary>
        /// Fills the child's other parent slot with ego's current partner. Having no partner, or
        /// finding that slot already holding a non-empty Id, counts as success and changes nothing.
        /// </summary>
        private bool SetCounterParent(IPerson child, IPerson counterParent)
        {
            if (counterParent == null)
                return true;

            if ((_ego.Geschlecht == Gender.Male ? child.MotherId : child.FatherId) != Guid.Empty)
                return true;

            switch (_ego.Geschlecht)
            {
                case Gender.Male:
                    return child.SetMother(counterParent);
                case Gender.Female:
                    return child.SetFather(counterParent);
                default:
                    return false;
            }
        }
    }
}
