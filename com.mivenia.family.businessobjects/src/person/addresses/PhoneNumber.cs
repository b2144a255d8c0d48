/*
 * A phone contact entry holding a number, a contact type and a validity flag. It is exposed
 * through IContact and serialized as three attributes, with no child nodes. Unlike the email and
 * website entries, the type varies: the factories choose it, or it is restored from the stored
 * type attribute.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.addresses
{
    public class PhoneNumber : SerializableObject, IContact
    {
        #region data
        private string _number;
        private bool _valid;
        #endregion data

        #region construction
        public PhoneNumber(string number, TypeOfContact type, bool valid)
        {
            _number = number;
            Type = type;
            _valid = valid;
        }

        /// <summary>
        /// Leaves the number null, valid false and Type at the default TypeOfContact value until
        /// properties or attribute setters fill them.
        /// </summary>
        public PhoneNumber()
        {
        }

        public static PhoneNumber Phone(string number)
        {
            // Numbers starting with 01 count as mobile and everything else as landline, so 0170
            // 123 gives MobilePhone and 030 123 gives LandlinePhone. A null number throws.
            var type = (number.StartsWith("01")
                ? TypeOfContact.MobilePhone
                : TypeOfContact.LandlinePhone);
            return new PhoneNumber(number, type, true);
        }

        public static PhoneNumber Mobile(string number)
        {
            return new PhoneNumber(number, TypeOfContact.MobilePhone, true);
        }

        public static PhoneNumber Fax(string number)
        {
            return new PhoneNumber(number, TypeOfContact.Telefax, true);
        }
        #endregion construction

        #region IContact implementation

        public TypeOfContact Type
        {
            // Settable only inside the class, through the constructor or the type attribute's
            // setter.
            get; private set;
        }

        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        public string Display
        {
            get { return _number; }
            set { _number = value; }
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
                yield return new StringAttribute("number", false, _number, s => _number = s);
                // The type is stored as its own attribute, so a restored entry keeps it regardless
                // of the number's prefix.
                yield return new EnumAttribute<TypeOfContact>("type", Type, t => Type = t);
                yield return new BoolAttribute("valid", true, _valid, b => _valid = b);
            }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            get { return new ISerializable[0]; }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            return null;
        }

        #endregion overrides of SerializableObject
    }
}
