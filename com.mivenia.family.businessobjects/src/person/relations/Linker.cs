/*
 * Sends a link request between ego and a relative to the Parents, Children or Siblings linker,
 * chosen by the role's type, and removes parent links between two persons. Both static delegates
 * must be assigned before any linker runs. The relation classes read every person through
 * GetAllPersons, and Siblings creates placeholder parents through CreateVirtualPerson.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;

namespace com.mivenia.family.businessobjects.person.relations
{
    public class Linker
    {
        public static Func<VirtualPerson> CreateVirtualPerson;

        public static Func<IEnumerable<IPerson>> GetAllPersons;

        private readonly IPerson _ego;

        private readonly IPerson _relative;

        public Linker(IPerson ego, IPerson relative)
        {
            _ego = ego;
            _relative = relative;
        }
        /// <summary>
        /// Partner roles, and roles of any type not tested here, need no parent data and succeed at
        /// once.
        /// </summary>
        public bool Link(RoleOfRelationship role)
        {
            if (role is PartnerBase)
                return true;
            if (role is Eltern)
                return new Parents(_ego, role).Link(_relative);
            if (role is Kind)
                return new Children(_ego, role).Link(_relative);
            if (role is Geschwister)
                return new Siblings(_ego, role.RoleAttributes).Link(_relative);

            return true;
        }

        /// <summary>
        /// First clears any father or mother link that runs either way between the two persons.
        /// Then, where both still share a father or mother Id, it clears that parent on the
        /// relative only.
        /// </summary>
        public void Unlink()
        {
            if (_ego.FatherId == _relative.Id)
                _ego.SetFather(null);
            if (_ego.MotherId == _relative.Id)
                _ego.SetMother(null);
            if (_relative.FatherId == _ego.Id)
                _relative.SetFather(null);
            if (_relative.MotherId == _ego.Id)
                _relative.SetMother(null);

            var commonLinker = new Siblings(_ego, RelationAttributes.None());
            if (commonLinker.SameFather(_relative))
                _relative.SetFather(null);
            if (commonLinker.SameMother(_relative))
                _relative.SetMother(null);
        }


    }
}
