/*
 * Links a person to a location by Guid, together with a move-in date text, and serializes those
 * two attributes. Addresses are ordered by the number after the last dot of the date, in
 * descending order. The location name is resolved through the static GetLocation delegate, which
 * all instances share.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.addresses
{
    public class PersonAddress : SerializableObject, IComparable
    {
        #region construction
        public PersonAddress(Guid locationId, string dateMovedIn)
        {
            LocationId = locationId;
            DateMovedIn = dateMovedIn;
        }

        public PersonAddress()
        {
        }
        #endregion construction

        #region public
        public Func<IPerson> GetPerson { get; internal set; }


        public Guid LocationId { get; set; }
        public string DateMovedIn { get; set; }

        public string LocationName
        {
            get
            {
                // GetLocation returns null by default, and any result that is not a concrete
                // Location also gives an empty name.
                Location loc = GetLocation(LocationId) as Location;
                if (loc != null)
                    return loc.Name;
                return string.Empty;
            }
        }
        #endregion public

        #region location service
        /// <summary>
        /// Static and shared by all instances; until it is replaced, it resolves every id to null.
        /// </summary>
        public static Func<Guid, ILocation> GetLocation = id => null;
        #endregion location service

        #region overrides of SerializableObject
        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override IEnumerable<IAttribute> Attributes
        {
            get
            {
                yield return new GuidAttribute("locationId", false, LocationId, g => { LocationId = g; });
                yield return new StringAttribute("dateMovedIn", true, DateMovedIn, s => DateMovedIn = s);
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
        #region overrides of IComparable
        public int CompareTo(object obj)
        {
            // A null argument sorts before this address.
            if (obj == null)
                return 1;
            if (obj == this)
                return 0;
            var otherAddress = obj as PersonAddress;
            // Anything that is not a PersonAddress fails the assertion and then compares equal.
            Assert.AssertNotNull(otherAddress, "obj konnte nicht in eine Adresse konvertiert werden");
            if (otherAddress == null)
                return 0;
            // Empty dates sort after filled ones, and two empty dates compare equal.
            if (string.IsNullOrEmpty(DateMovedIn) && string.IsNullOrEmpty(otherAddress.DateMovedIn))
                return 0;
            if (string.IsNullOrEmpty(DateMovedIn) && !string.IsNullOrEmpty(otherAddress.DateMovedIn))
                return 1;
            if (!string.IsNullOrEmpty(DateMovedIn) && string.IsNullOrEmpty(otherAddress.DateMovedIn))
                return -1;
            var selfJahr = JahrAusString();
            var otherJahr = otherAddress.JahrAusString();
            // The order is descending: 1990 against 2005 returns 1, so the 2005 address comes
            // first. Unparsable dates become -1 and sort after any parsed value above -1.
            if (selfJahr == otherJahr)
                return 0;
            if (selfJahr < otherJahr)
                return 1;
            return -1;
        }

        private int JahrAusString()
        {
            // Takes the text after the last dot, so 12.03.1990 and 1990 both give 1990. Text that
            // is not an integer gives -1.
            string dmi = DateMovedIn;
            if (dmi.Contains("."))
                dmi = dmi.Substring(dmi.LastIndexOf(".", StringComparison.Ordinal) + 1);
            int jahr;
            if (int.TryParse(dmi, out jahr))
                return jahr;
            return -1;
        }

        #endregion overrides of IComparable
    }
}
