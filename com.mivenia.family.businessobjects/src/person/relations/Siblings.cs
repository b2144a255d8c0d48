/*
 * Links two full siblings by making their fathers and mothers match, and lists ego's full, half or
 * step siblings from Linker's person list. The context attributes pick the mode: step is checked
 * before half, and with neither set the full-sibling rules apply. Linker.Unlink also uses
 * SameFather and SameMother.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.verwandschaft;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.relations
{
    public class Siblings: ILinker
    {
        private readonly IPerson _ego;
        private readonly RelationAttributes _context;
        
        public Siblings(IPerson ego, RelationAttributes context)
        {
            _ego = ego;
            _context = context;
        }

        /// <summary>
        /// Half and step contexts change nothing and succeed. For each parent, an Id known on one
        /// side is copied to the other side, and a failed set returns false at once, even if father
        /// changes were already made. When neither side knows the parent, one new virtual person is
        /// created and its Id is written to both persons, so they count as sharing that parent.
        /// </summary>
        public bool Link(IPerson sibling)
        {
            if (_context.IsHalf || _context.IsStep)
                return true;

            if (_ego.FatherId == Guid.Empty && sibling.FatherId != Guid.Empty && !_ego.SetFather(sibling.BiologicalFather))
                return false;
            if (sibling.FatherId == Guid.Empty && _ego.FatherId != Guid.Empty && !sibling.SetFather(_ego.BiologicalFather))
                return false;
            if (sibling.FatherId == Guid.Empty && _ego.FatherId == Guid.Empty)
            {
                var virtualFather = Linker.CreateVirtualPerson();
                sibling.FatherId = virtualFather.Id;
                _ego.FatherId = virtualFather.Id;
            }

            if (_ego.MotherId == Guid.Empty && sibling.MotherId != Guid.Empty && !_ego.SetMother(sibling.BiologicalMother))
                return false;
            if (sibling.MotherId == Guid.Empty && _ego.MotherId != Guid.Empty && !sibling.SetMother(_ego.BiologicalMother))
                return false;
            if (sibling.MotherId == Guid.Empty && _ego.MotherId == Guid.Empty)
            {
                VirtualPerson virtualMother = Linker.CreateVirtualPerson();
                sibling.MotherId = virtualMother.Id;
                _ego.MotherId = virtualMother.Id;
            }

            return true;
        }


        /// <summary>
        /// In half mode, if ego and p share a father Id but have different mothers, SameFather is
        /// true and SameMother is false, so the exclusive or selects p. Full siblings must share
        /// both parents. Step siblings must share neither, and must be step siblings in either
        /// direction.
        /// </summary>
        public IEnumerable<IPerson> Lookup()
        {
            if (_context.IsStep)
                return Linker.GetAllPersons().
                    Where(p => p != _ego && !SameFather(p) && !SameMother(p)).
                    Where(p => IsStepSibling(_ego, p) || IsStepSibling(p, _ego));

            if (_context.IsHalf)
                return Linker.GetAllPersons().
                    Where(p => p != _ego && (SameFather(p) ^ SameMother(p)));

            return Linker.GetAllPersons().
                Where(p => p != _ego && SameFather(p) && SameMother(p));
        }

        /// <summary>
        /// Related counts as a step sibling when the current partner of ego's biological father is
        /// not ego's mother but is related's mother. The same test runs with the partner of ego's
        /// biological mother and the fathers.
        /// </summary>
        private static bool IsStepSibling(IPerson ego, IPerson related)
        {
            if (ego.BiologicalFather != null && ego.BiologicalFather.CurrentPartner != null)
            {
                var stepMother = ego.BiologicalFather.CurrentPartner.Id;
                if (ego.MotherId != stepMother && related.MotherId == stepMother)
                    return true;
            }

            if (ego.BiologicalMother != null && ego.BiologicalMother.CurrentPartner != null)
            {
                var stepFather = ego.BiologicalMother.CurrentPartner.Id;
                if (ego.FatherId != stepFather && related.FatherId == stepFather)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// An empty Id never matches, so two persons with no father recorded do not count as
        /// sharing one.
        /// </summary>
        internal bool SameFather(IPerson sibling)
        {
            return _ego.FatherId != Guid.Empty && _ego.FatherId == sibling.FatherId;
        }

        internal bool SameMother(IPerson sibling)
        {
            return _ego.MotherId != Guid.Empty && _ego.MotherId == sibling.MotherId;
        }
    }
}
