/*
 * A named piece of a geocoded location, such as one level of its address, tagged with a
 * Granularity. Values are fixed at construction and can only be changed afterwards through the
 * serialization attribute setters. It has no child nodes.
 */
using com.mivenia.framework.common.serializing;
using System;
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.location
{
    public class LocationComponent : SerializableObject
    {

        private Granularity _granularity;
        private string _name;

        public LocationComponent(Granularity granularity, string name)
        {
            _granularity = granularity;
            _name = name;
        }

        /// <summary>
        /// Creates an empty component for deserialization; Location.CreateFor uses it when it reads
        /// components.
        /// </summary>
        public LocationComponent() { }

        public Granularity Granularity
        {
            get { return _granularity; }
        }

        public string Name
        {
            get { return _name; }
        }

        #region Serialization

        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override IEnumerable<IAttribute> Attributes
        {
            get
            {
                yield return new EnumAttribute<Granularity>("granularity", _granularity, g => _granularity = g);
                // The "name" attribute is passed false where "granularity" has no such flag.
                yield return new StringAttribute("name", false, _name, s => _name = s);
            }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            get
            {
                // A component has no child nodes, so this is always a new empty array.
                return new ISerializable[0];
            }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            // Returns null for any node name, unlike Author and Location, which throw.
            return null;
        }

        #endregion
    }

}
