/*
 * Delegate signatures for person notifications: creation, change, deletion, a birthday change, a
 * new MoveToPlace or address, and a name change that also passes a nameAlt string.
 */
using System;

namespace com.mivenia.family.businessobjects.person.@event
{

    public delegate void PersonCreated(Person person);

    public delegate void PersonChange(interfaces.IPerson changed);

    public delegate void PersonGeloescht(Person person);

    public delegate void PersonGeburtstagAenderung(DateTime geburtstag, Person person);

    public delegate void PersonOrtAngelegt(ereignis.MoveToPlace ort, Person person);

    public delegate void PersonAdresseAngelegt(location.Location adresse, Person person);

    public delegate void PersonNameGeaendert(Person person, String nameAlt);
}
