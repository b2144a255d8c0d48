/*
 * Represents one relation from an ego person to a relative, together with the role the relative
 * plays, and reads and writes itself through the serializing framework. Only the role and the
 * relative are written as nodes. The ego is not, so an instance read back through the internal
 * constructor and CreateFor has no ego until SetEgo is called, and both RelationDescription and
 * ToString need one. The description is never stored: every access asks the ego to describe its
 * relation to the relative.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase.grossOnkelBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase.grossNeffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.verwandschaft
{
    public class Relationship : SerializableObject
    {
        /// <summary>
        /// Not serialized; it is set only by the constructor, Clone or SetEgo.
        /// </summary>
        private IPerson _ego;
        private RoleOfRelationship _role;
        private Person _relative;

        public Relationship(IPerson ego, Person relative, RoleOfRelationship role)
        {
            _role = role;
            _relative = relative;
            _ego = ego;
        }

        /// <summary>
        /// Used when reading: all fields start null, and the callbacks from CreateFor fill in the
        /// role and the relative.
        /// </summary>
        internal Relationship() { }

        /// <summary>
        /// The copy shares the same relative and role objects and changes only the ego.
        /// </summary>
        internal Relationship Clone(IPerson ego)
        {
            return new Relationship(ego, _relative, _role);
        }

        internal void SetEgo(IPerson ego)
        {
            _ego = ego;
        }

        public RoleOfRelationship Role => _role;
        public string RoleAsString => _role.ToString();

        public Person Relative => _relative;
        public string RelativeAsString => _relative.ToString();

        /// <summary>
        /// Recomputed on every access, so RelationDescriptionShort and ToString each trigger
        /// another computation.
        /// </summary>
        public RelationDescription RelationDescription => Ego.DescribRelationToPerson(_relative);
        public string RelationDescriptionShort => RelationDescription.Short;

        /// <summary>
        /// Both read through to the relative and throw if it is null.
        /// </summary>
        public bool? Alive => _relative.Lebt;
        public int? Age => _relative.Age;

        public IPerson Ego => _ego;

        public override string ToString()
        {
            return _relative.Name+" is "+RelationDescription.Short+" of "+Ego.Name;
        }

        public override ObjectVersion Version => new ObjectVersion("1.0.0");

        /// <summary>
        /// No attributes are written; all data travels in the two nodes below.
        /// </summary>
        public override IEnumerable<com.mivenia.framework.common.serializing.IAttribute> Attributes { get{ yield break;} }
        public override IEnumerable<ISerializable> Nodes { 
            get
            {
                yield return new SerializableReference("Role", _role);
                yield return new SerializableReference("Relative", _relative);
            }
        }

        /// <summary>
        /// Rebuilds the object from stored nodes; any node name other than Role or Relative throws
        /// ArgumentException.
        /// </summary>
        public override ISerializable CreateFor(string nodeName)
        {
            switch(nodeName)
            {
                // The stored type name selects a fresh role instance. Masculine, feminine and base
                // names collapse to one base role, and roles with a flag are built with false; for
                // example, "Schwester" gives new Geschwister(false). Each case assigns _role as it
                // returns, and an unlisted name throws.
                case "Role": return new SerializableReference(nodeName, t=>
                {
                    switch(t)
                    {
                            case "Bruder":
                            case "Schwester":
                            case "Geschwister":
                                 return _role = new Geschwister(false);

                            case "Cousin":
                            case "Cousine":
                            case "CousinBase":
                                return _role = new CousinBase();

                            case "Enkelkind":
                            case "Enkelin":
                            case "Enkel":
                                 return _role = new Enkelkind();

                            case "Grossmutter":
                            case "Grosseltern":
                            case "Grossvater":
                                return _role = new Grosseltern();

                            case "GrossNichte":
                            case "GrossNeffe":
                            case "GrossNeffeBase":
                                return _role = new GrossNeffeBase();

                            case "GrossOnkel":
                            case "GrossTante":
                            case "GrossOnkelBase":
                                return _role = new GrossOnkelBase();

                            case "Mutter":
                            case "Eltern":
                            case "Vater":
                                return _role = new Eltern(false);

                            case "Nichte":
                            case "NeffeBase":
                            case "Neffe":
                                return _role = new NeffeBase();

                            case "OnkelBase":
                            case "Onkel":
                            case "Tante":
                                return _role = new OnkelBase();

                            case "Partnerin":
                            case "PartnerBase":
                            case "Partner":
                                return _role = new PartnerBase(false);

                            case "Schwaegerin":
                            case "Schwager":
                            case "SchwagerBase":
                                return _role = new SchwagerBase();

                            case "Schwiegervater":
                            case "Schwiegermutter":
                            case "Schwiegereltern":
                                return _role = new Schwiegereltern();

                            case "Schwiegersohn":
                            case "Schwiegerkind":
                            case "Schwiegertochter":
                                return _role = new Schwiegerkind();

                            case "Tochter":
                            case "Sohn":
                            case "Kind":
                                return _role = new Kind(false);

                            default: 
                                throw new ArgumentException($"type <{t}> unknown for <{nodeName}> in {GetType().Name}");
                    }
                });

                // One callback creates an empty Person to be filled in. The other takes an
                // existing object and keeps it only if it is a Person; otherwise _relative becomes
                // null.
                case "Relative": return new SerializableReference(nodeName, 
                    t=> _relative = new Person(),
                    r=> _relative = r as Person);

                default:
                    throw new ArgumentException($"nodeName=<{nodeName}> unknown for {GetType().Name}"); 
            }
        }
    }
}
