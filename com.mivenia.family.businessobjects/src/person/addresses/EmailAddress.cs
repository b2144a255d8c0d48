/*
 * An email contact entry. As an IContact it exposes the address as Display with a fixed Email
 * type. As a SerializableObject its state is the address and valid attributes, with no child
 * nodes.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.addresses
{
    public class EmailAddress : SerializableObject, IContact
    {
        #region data
        private string _address;
        private bool _valid;
        #endregion data

        #region construction
        public EmailAddress(string address, bool valid)
        {
            _address = address;
            _valid = valid;
        }

        /// <summary>
        /// Leaves the address null and valid false until Display, Valid or the attribute setters
        /// fill them in.
        /// </summary>
        public EmailAddress()
        {
        }

        public static EmailAddress Create(string address)
        {
            // Marks the new address valid without checking its form.
            return new EmailAddress(address, true);
        }

        #endregion construction

        #region IContact implementation
        public TypeOfContact Type
        {
            get { return TypeOfContact.Email; }
        }

        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        public string Display
        {
            get { return _address; }
            set { _address = value; }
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
                // Each attribute pairs a name with the current field value and a setter that
                // writes back into the same field. The sequence is lazy, so values are read when
                // it is enumerated, not when the property is read.
                yield return new StringAttribute("address", false, _address, s => _address = s);
                yield return new BoolAttribute("valid", true, _valid, b => _valid = b);
            }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            get { return new ISerializable[0]; }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            // No child node names exist, so nothing is created.
            return null;
        }

        #endregion overrides of SerializableObject
    }
}
