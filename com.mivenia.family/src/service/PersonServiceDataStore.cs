/*
 * Holds a family data set's persons, virtual persons and locations, together with the shared
 * settings and author instances, and exposes them to a serializer. The filled constructor copies
 * the given persons and virtual persons and the location service's locations into private lists,
 * while the parameterless one leaves them empty for loading. Saving walks Nodes, and loading asks
 * CreateFor for a holder per stored node name that fills those same lists or points at the same
 * instances, so node names in both must match.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.service
{
    public class PersonServiceDataStore : SerializableObject
    {

        /// <summary>
        /// Each property yields items through an iterator rather than returning the list, so
        /// callers cannot cast the result back to a List and modify the store.
        /// </summary>
        public IEnumerable<IPerson> Personen
        {
            get
            {
                foreach (var person in _persons)
                {
                    yield return person;
                }
            }
        }

        public IEnumerable<Location> Locations
        {
            get
            {
                foreach (var location in _locations)
                {
                    yield return location;
                }
            }
        }

        public IEnumerable<VirtualPerson> VirtualPersons
        {
            get
            {
                foreach (var person in _virtualPersons)
                {
                    yield return person;
                }
            }
        }

        /// <summary>
        /// These are process-wide instances captured at construction, so loading resolves to them
        /// instead of creating new ones.
        /// </summary>
        private readonly GeneralSettings _settings = GeneralSettings.Instance;
        private readonly Author _author = Author.Instance;
        private readonly List<IPerson> _persons = new List<IPerson>();
        private readonly List<Location> _locations = new List<Location>();
        private readonly List<VirtualPerson> _virtualPersons = new List<VirtualPerson>();

        /// <summary>
        /// The constructor copies each sequence into its own lists, so later changes to the
        /// caller's collections do not reach the store; a null sequence throws at its foreach.
        /// </summary>
        public PersonServiceDataStore(ILocationService locationService, IEnumerable<IPerson> persons, IEnumerable<VirtualPerson> virtualPersons)
            : base()
        {

            foreach (var p in persons)
            {
                _persons.Add(p);
            }
            foreach (var virtualPerson in virtualPersons)
            {
                _virtualPersons.Add(virtualPerson);
            }
            foreach (var l in locationService.AllLocations)
            {
                _locations.Add(l);
            }

        }

        /// <summary>
        /// Used for loading; the lists start empty and are filled through CreateFor.
        /// </summary>
        public PersonServiceDataStore() : base()
        {
        }


        #region uf persistenz

        public override ObjectVersion Version => new ObjectVersion(10429);

        /// <summary>
        /// There are no scalar attributes; all content lives in child nodes.
        /// </summary>
        public override IEnumerable<IAttribute> Attributes => new IAttribute[] { };

        public override IEnumerable<ISerializable> Nodes
        {
            get
            {
                yield return new SerializableReference("settings", _settings);
                yield return new SerializableReference("author", _author);
                yield return new SerializableList<IPerson>("persons", _persons, true);
                yield return new SerializableList<Location>("locations", _locations, true);
                yield return new SerializableList<VirtualPerson>("virtualpersons", _virtualPersons, true);
            }
        }

        /// <summary>
        /// An unknown node name returns null.
        /// </summary>
        public override ISerializable CreateFor(string nodeName)
        {
            switch (nodeName)
            {
                case "settings":
                    // The resolver ignores its argument and returns the existing settings
                    // instance, so loading never swaps it.
                    return new SerializableReference(nodeName, (t) =>
                    {
                        return _settings;
                    }, null);
                case "author":
                    return new SerializableReference(nodeName, (t) =>
                    {
                        return _author;
                    }, null);
                case "persons":
                    // The factory ignores the node name, so every stored entry in the IPerson list
                    // comes back as a new Person.
                    return new SerializableList<IPerson>(nodeName, _persons, (n) => { return new Person(); }, true);
                case "locations":
                    return new SerializableList<Location>(nodeName, _locations, (n) => { return Location.FromPersistency(); }, true);
                case "virtualpersons":
                    return new SerializableList<VirtualPerson>(nodeName, _virtualPersons, (n) => { return new VirtualPerson(); }, true);
                default:
                    return null;
            }
        }

        #endregion

    }
}
