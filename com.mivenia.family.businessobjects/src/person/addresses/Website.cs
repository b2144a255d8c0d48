/*
 * A website contact entry holding a site text and a validity flag. It is exposed through IContact
 * with the fixed Website type and serialized as the site and valid attributes, with no child
 * nodes.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.addresses
{
    public class Website : SerializableObject, IContact
    {
        #region data
        private string _site;
        private bool _valid;
        #endregion data

        #region construction
        public Website(string site, bool valid)
        {
            _site = site;
            _valid = valid;
        }

        /// <summary>
        /// Leaves the site null and valid false until the properties or attribute setters assign
        /// them.
        /// </summary>
        public Website()
        {
        }

        public static Website Create(string site)
        {
            // Marks the site valid without checking its format.
            return new Website(site, true);
        }

        #endregion construction

        #region IContact implementation
        public TypeOfContact Type
        {
            get { return TypeOfContact.Website; }
        }

        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        public string Display
        {
            get { return _site; }
            set { _site = value; }
        }

        #endregion IContact implementation

        #region overrides of SerializableObject
        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override IEnumerable<IAttribute> Attributes
        {
            get
            {
                // Values are read when the sequence is enumerated, not when the property is read,
                // and each setter writes back into the matching field.
                yield return new StringAttribute("site", false, _site, s => _site = s);
                yield return new BoolAttribute("valid", true, _valid, b => _valid = b);
            }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            get { return new ISerializable[0]; }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            // There are no child nodes, so no name yields an object.
            return null;
        }

        #endregion overrides of SerializableObject
    }
}
