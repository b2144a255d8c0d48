/*
 * Tracks undo and redo for a person's address list by keeping it as text snapshots, with one
 * "LocationId;yyyy-MM-dd" line per address. SetAddresses reads the person's addresses into a
 * snapshot and hands it to SetContent. The overrides below keep the saved snapshot (_iFootprint)
 * and the current one (_cFootprint). Undo and redo write a stored snapshot back into the person
 * through RestoreAddresses and then call Update on it. A call with initial true must come first,
 * since it sets the person that later calls are checked against.
 */
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.states.custom;

using System;
using System.Linq;

namespace com.mivenia.family.dialog.anwendungsdialog.person.addresses
{
    /// <summary>
    /// Erbt von CustomChangeState<string>
    /// </summary>
    public class AddressesChangeState : CustomChangeState<string>
    {
        private string _iFootprint;
        private string _cFootprint;
        /// <summary>
        /// Snapshot that UndoContent leaves behind for RedoContent to restore.
        /// </summary>
        private string _fFootprint;

        private IPerson _person;

        public void SetAddresses(bool initial, IPerson person)
        {
            if (person == null)
                return;

            if (initial)
                Name = "Wohnort für " + person.Name;
            else if (_person.Id != person.Id)
                return;

            _person = person;

            SetContent(initial, GetAddresses(person));
        }

        protected override void InitializeContent(string content)
        {
            _iFootprint = content;
        }

        protected override bool CompareToInitial(string content) => content == _iFootprint;

        protected override void SetCurrentContent(string content)
        {
            _cFootprint = content;
        }

        protected override void SaveContent()
        {
            _iFootprint = _cFootprint;
        }

        protected override void UndoContent()
        {
            IPerson person = _person;
            string footprint = _iFootprint;

            RestoreAddresses(person, footprint);

            // The undone state is kept for redo before the current snapshot falls back to the
            // saved one.
            _fFootprint = _cFootprint;
            _cFootprint = _iFootprint;

            _person.Update();
        }

        protected override void RedoContent()
        {
            IPerson person = _person;
            string footprint = _fFootprint;

            RestoreAddresses(person, footprint);

            _cFootprint = _fFootprint;

            _person.Update();
        }

        public override System.Windows.Forms.Control WatchedControl => null;

        private string GetAddresses(IPerson person)
        {
            // Example: a location moved into on 1 May 2001 gives "<guid>;2001-05-01", so the
            // snapshot keeps the date to the day only.
            string[] so = person.AddressLocations.Select(pa => string.Format("{0};{1:yyyy-MM-dd}", pa.LocationId, pa.DateMovedIn)).ToArray();
            return string.Join("\n", so);
        }

        private void RestoreAddresses(IPerson person, string footprint)
        {
            string[] saFootprint = footprint.Split('\n');
            var addressList = new System.Collections.Generic.List<PersonAddress>();


            foreach (string iFootprint in saFootprint)
            {
                string[] parts = iFootprint.Split(';');
                // Lines without exactly two parts are dropped. An empty snapshot splits into one
                // empty line, so it restores an empty address list and removes every address; new
                // Guid throws on a malformed id.
                switch (parts.Count())
                {
                    case 2:
                        addressList.Add(new PersonAddress(new Guid(parts[0]), parts[1]));
                        break;
                    default:
                        break;
                }
            }

            // Locations missing from the snapshot are removed first, then missing ones are added.
            // Entries present in both with a different move-in date take the snapshot's date in place.
            Guid[] removeList = person.AddressLocations.Select(pa => pa.LocationId).Except(addressList.Select(pa => pa.LocationId)).ToArray();
            for (int i = 0; i < removeList.Length; i++)
            {
                Guid g = removeList[i];
                person.RemoveAddressLocationId(g);
            }

            foreach (var address in addressList)
            {
                PersonAddress kept = person.AddressLocations.FirstOrDefault(pa => pa.LocationId == address.LocationId);
                if (kept == null)
                    person.AddAddressLocation(address.LocationId, address.DateMovedIn);
                else if (string.Format("{0:yyyy-MM-dd}", kept.DateMovedIn) != string.Format("{0:yyyy-MM-dd}", address.DateMovedIn))
                    kept.DateMovedIn = address.DateMovedIn;
            }
        }
    }
}
