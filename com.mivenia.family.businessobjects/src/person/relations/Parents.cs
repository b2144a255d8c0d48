/*
 * Links ego to a parent according to the parent's gender, and lists ego's parents or step parents.
 * After setting the given parent, Link passes that parent's current partner to SetCounterParent.
 * The partner becomes ego's other parent only when that slot is still empty.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.relations
{
    public class Parents : ILinker
    {
        private readonly IPerson _ego;
        private readonly RoleOfRelationship _role;

        public Parents(IPerson ego, RoleOfRelationship role)
        {
            _ego = ego;
            _role = role;
        }

        /// <summary>
        /// Step roles return false. A parent whose gender is not female is handled as a father, so
        /// an unknown gender fills the father slot. If ego already has a different biological
        /// parent in that slot, the call returns true and leaves ego unchanged.
        /// </summary>
        public bool Link(IPerson parent)
        {
            if (_role.RoleAttributes.IsStep)
                return false;

            var biological = parent.Geschlecht == Gender.Female ? _ego.BiologicalMother : _ego.BiologicalFather;
            if (biological != null && biological.Id != parent.Id)
                return true;

            if (parent.Geschlecht == Gender.Female)
                return _ego.SetMother(parent) && SetCounterParent(parent.CurrentPartner);
            else
                return _ego.SetFather(parent) && SetCounterParent(parent.CurrentPartner);
        }

        /// <summary>
        /// The slot is picked from the partner's own gender, so a male partner goes to ego's father
        /// slot. No partner, or a slot already filled, returns true. A partner of unknown gender
        /// returns false.
        /// </summary>
        private bool SetCounterParent(IPerson counterParent)
        {
            if (counterParent == null)
                return true;

            if ((counterParent.Geschlecht == Gender.Male ? _ego.FatherId : _ego.MotherId) != Guid.Empty)
                return true;

            switch (counterParent.Geschlecht)
            {
                case Gender.Male:
                    return _ego.SetFather(counterParent);
                case Gender.Female:
                    return _ego.SetMother(counterParent);
                default:
                    return false;
            }
        }

        public IEnumerable<IPerson> Lookup()
        {
            // Step parents are people, other than ego's own parents, whose current partner is
            // ego's father or mother.
            return _role.RoleAttributes.IsStep
                    ? Linker.GetAllPersons().Where(p => p.CurrentPartner != null &&
                        p.Id != _ego.FatherId && p.Id != _ego.MotherId &&
                        (p.CurrentPartner.Id == _ego.FatherId || p.CurrentPartner.Id == _ego.MotherId))
                    : Linker.GetAllPersons().Where(p => p.Id == _ego.FatherId || p.Id == _ego.MotherId);
        }
    }
}
