/*
 * Abstract base for every kind of relationship role, giving its key, degree, flags and German noun
 * forms, and keeping a static registry that finds roles by their gender-neutral nominative.
 * Subclasses register their shared instances, so FromString finds a role only after that
 * subclass's static constructor has run. The role attributes are the only state that serialization
 * writes.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.verwandschaft
{
    public abstract class RoleOfRelationship : SerializableObject
    {
        public const string RoleKeyChild = "CHLD";
        public const string RoleKeyParent = "PRNT";
        public const string RoleKeySibling = "SIBL";
        public const string RoleKeyPartner = "PART";
        public const string RoleKeyOther = "OTHR";

        abstract public string Key { get; }
        abstract public int Degree { get; }
        abstract public bool Consanguine { get; }
        abstract public bool Step { get; }
        abstract public bool Half { get; }
        abstract public bool Ex { get; }

        abstract public string Nominativ(Gender gender);
        abstract public string Genitiv(Gender gender);

        /// <summary>
        /// Keyed by Nominativ(Gender.Unknown); a later role with the same name replaces the earlier
        /// one.
        /// </summary>
        private static readonly Dictionary<string, RoleOfRelationship> MapName2Role = new Dictionary<string, RoleOfRelationship>();

        private RelationAttributes _roleAttributes = RelationAttributes.None();

        protected RoleOfRelationship(RelationAttributes roleAttributes)
        {
            _roleAttributes = roleAttributes;
        }

        public RelationAttributes RoleAttributes => _roleAttributes;

        /// <summary>
        /// Declared without override, so it is used only when the static type is RoleOfRelationship
        /// or a subclass, as in Relationship.RoleAsString.
        /// </summary>
        public string ToString()
        {
            return Nominativ(Gender.Unknown);
        }

        /// <summary>
        /// A name that was never registered gives null.
        /// </summary>
        public static RoleOfRelationship FromString(string roleAsString)
        {
            if(!MapName2Role.ContainsKey(roleAsString))
                return null;

            return  MapName2Role[roleAsString];
        }

        protected static void Register(RoleOfRelationship role)
        {
            MapName2Role[role.Nominativ(Gender.Unknown)] = role;
        }

        /// <summary>
        /// Does nothing by default; subclasses may adjust the role to the genders of the two
        /// persons.
        /// </summary>
        public virtual void SubstantiateGender(IPersonData ego, IPersonData relative){}

        public override ObjectVersion Version => new ObjectVersion("1.0.0");
        public override IEnumerable<IAttribute> Attributes { get{ yield break;} }
        public override IEnumerable<ISerializable> Nodes 
        { 
            get
            {
                yield return new SerializableReference("RoleAttributes",  _roleAttributes);
            }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            switch(nodeName)
            {
                // Creates a default RelationAttributes for the reader to fill, replacing the value
                // the constructor set.
                case "RoleAttributes": return new SerializableReference(nodeName, 
                    t=> _roleAttributes = new RelationAttributes());
                default:
                    throw new ArgumentException($"nodeName=<{nodeName}> unknown for {GetType().Name}"); 
            }
        }
    }
}
