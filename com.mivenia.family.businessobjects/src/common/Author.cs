/*
 * Holds one shared set of author contact details (name, postal address, phone, e-mail, web
 * address) that the serialization framework can read and write. The static Instance property
 * creates the object on first read and can be replaced by assigning a new one. After loading,
 * OnLoad raises the static AuthorLoaded event. Attributes pairs each attribute name with its
 * current value and a setter that writes the field. The object has no child nodes, so CreateFor
 * throws for every node name.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.common
{
    public class Author : SerializableObject
    {
        private string _name, _address, _city, _state, _postCode, _country, _phone, _eMail, _internet;
        private static Author _instance;
        
        public static Author Instance
        {
            // Lazy creation: the first read builds an empty Author, and later reads return that
            // same object until a setter call replaces it.
            get { return _instance ?? (_instance = new Author()); }
            // Assigning here replaces the shared object; assigning null makes the next read create
            // a fresh empty Author.
            set { _instance = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Email
        {
            get { return _eMail; }
            set { _eMail = value; }
        }

        public string Internet
        {
            get { return _internet; }
            set { _internet = value; }
        }

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string PostCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Raises AuthorLoaded, which is static, so every subscriber hears about this instance
        /// loading whether or not it is the current Instance.
        /// </summary>
        public void OnLoad()
        {
            if (AuthorLoaded != null)
                AuthorLoaded();
        }

        public static event Action AuthorLoaded;

        public void Clear()
        {
            // Every field becomes the empty string, not null, so getters return "" after a Clear.
            _eMail = _internet = _phone
             = _country = _postCode = _state = _name
             = _address = _city = "";
        }

        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override IEnumerable<IAttribute> Attributes
        {
            get
            {
                // The attribute names written here ("name", "eMail", and so on) are what stored
                // data is matched against, so renaming one stops existing data from loading into
                // that field.
                yield return new StringAttribute("name", true, _name, s => _name = s);
                yield return new StringAttribute("address", true, _address, s => _address = s);
                yield return new StringAttribute("city", true, _city, s => _city = s);
                yield return new StringAttribute("state", true, _state, s => _state = s);
                yield return new StringAttribute("postCode", true, _postCode, s => _postCode = s);
                yield return new StringAttribute("country", true, _country, s => _country = s);
                yield return new StringAttribute("phone", true, _phone, s => _phone = s);
                yield return new StringAttribute("eMail", true, _eMail, s => _eMail = s);
                yield return new StringAttribute("internet", true, _internet, s => _internet = s);
            }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            // A new empty array each time: an Author has attributes but no child nodes.
            get { return new ISerializable[0]; }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            // Because Nodes is empty, any node name asked for here is unexpected and fails with
            // the name and type in the message.
            throw new ArgumentException(string.Format("nodeName=<{0}> unknown for {1}", nodeName, GetType().Name));
        }
    }
}
