/*
 * Compares a user-entered address with a geocoded location field by field. There are five fields,
 * paired with granularities from Place to Country, and the code decides whether to ask the user
 * and which differences to offer. ShouldAskForChanges lists the differences, and DisagreeOn
 * records each one the user rejects. UpdateAddressData then copies the geocoded values into the
 * address, skipping rejected granularities. A rejection only counts for update calls made after
 * it. Rejections live in an Agreement owned by this instance and are never cleared.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.location
{
    public class LocationUpdate
    {
        public class Change
        {
            public Granularity Granularity { get; set; }
            public string Name { get; set; }
            public string OldValue { get; set; }
            public string GeocodedValue { get; set; }
        }

        /// <summary>
        /// This is the target of UpdateAddressData; its fields are overwritten in place.
        /// </summary>
        private readonly Location _address;
        private readonly Location _geoCoded;
        private readonly Agreement _agreement = new Agreement();
        private readonly IList<Change> _changes = new List<Change>();

        public LocationUpdate(Location address, Location geoCoded)
        {
            _address = address;
            _geoCoded = geoCoded;
        }

        public bool ShouldAskUser()
        {
            // Stops at the first field where both sides are non-empty and differ. Recorded
            // disagreements are not consulted.
            return (BetterData(LocationHelper.Place(_geoCoded), _address.StreetHnr)
                    || BetterData(LocationHelper.PostalCode(_geoCoded), _address.PostCode)
                    || BetterData(LocationHelper.Locality(_geoCoded), _address.City)
                    || BetterData(LocationHelper.AdminZone1(_geoCoded), _address.State)
                    || BetterData(LocationHelper.Country(_geoCoded), _address.Country)
                       );
        }

        public IEnumerable<Change> ShouldAskForChanges()
        {
            // Clearing first rebuilds the list on each call. The returned object is the internal
            // list itself, so a later call also changes what an earlier caller holds.
            _changes.Clear();
            AddIfChanged(Granularity.Place, LocationHelper.Place(_geoCoded), _address.StreetHnr, "StreetHnr");
            AddIfChanged(Granularity.PostalCode, LocationHelper.PostalCode(_geoCoded), _address.PostCode, "PostCode");
            AddIfChanged(Granularity.Locality, LocationHelper.Locality(_geoCoded), _address.City, "City");
            AddIfChanged(Granularity.Admin1, LocationHelper.AdminZone1(_geoCoded), _address.State, "Bundesland");
            AddIfChanged(Granularity.Country, LocationHelper.Country(_geoCoded), _address.Country, "Country");
            return _changes;
        }

        public void DisagreeOn(Granularity granularity)
        {
            _agreement.DisagreeOn(granularity);
        }

        public void UpdateAddressData()
        {
            // Unlike the comparison, this writes even when the address field is empty. For
            // example, a geocoded PostalCode 12345 fills an empty PostCode without ever being
            // listed as a change.
            UpdateData(Granularity.Place, LocationHelper.Place(_geoCoded), s => { _address.StreetHnr = s; });
            UpdateData(Granularity.PostalCode, LocationHelper.PostalCode(_geoCoded), s => { _address.PostCode = s; });
            UpdateData(Granularity.Locality, LocationHelper.Locality(_geoCoded), s => { _address.City = s; });
            UpdateData(Granularity.Admin1, LocationHelper.AdminZone1(_geoCoded), s => { _address.State = s; });
            UpdateData(Granularity.Country, LocationHelper.Country(_geoCoded), s => { _address.Country = s; });
        }

        private void AddIfChanged(Granularity granularity, string geoCoded, string oldValue, string changeName)
        {
            if (BetterData(geoCoded, oldValue))
                _changes.Add(new Change
                                 {
                                     Granularity = granularity,
                                     Name = changeName,
                                     GeocodedValue = geoCoded,
                                     OldValue = oldValue
                                 });
        }

        private void UpdateData(Granularity granularity, string geoCoded, System.Action<string> action)
        {
            if (!string.IsNullOrEmpty(geoCoded))
            {
                if (!_agreement.DisagreedOn(granularity))
                    action(geoCoded);
            }
        }

        private bool BetterData(string geoCoded, string fromUser)
        {
            // An empty value on either side means no conflict: geocoded 12345 against 12346
            // counts, but against an empty value it does not. The comparison is ordinal and
            // case-sensitive.
            return (!string.IsNullOrEmpty(geoCoded) &&
                    !string.IsNullOrEmpty(fromUser) &&
                    geoCoded != fromUser);
        }

        private class Agreement
        {
            private readonly HashSet<Granularity>  _disagreed = new HashSet<Granularity>();

            public void DisagreeOn(Granularity granularity)
            {
                _disagreed.Add(granularity);
            }

            public bool DisagreedOn(Granularity granularity)
            {
                return _disagreed.Contains(granularity);
            }
        }
    }
}
