/*
 * A place that is either typed in by the user or returned by a geocoder, with address fields, a
 * precise coordinate or an approximated range, optional parent location, photos and a note.
 * Property setters and the geocoding methods raise Changed through OnChanged, unless no one is
 * subscribed or the disabling context is active. Display text comes from ToString, Name, Short and
 * GeocodedString, each with its own fallback order. The framework serializes the object through
 * Attributes and Nodes and rebuilds child objects through CreateFor. CreateSnapshot and
 * RestoreFromSnapshot capture and reapply state for value comparison via BoSnapshot.
 */
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.location
{
    public class Location : SerializableObject, ILocation
		, IImageProvider
		,INullable
        ,IShortDisplay
        ,IRelatable
        , IComparable
    {
        /// <summary>
        /// Name of the SimpleContext that suppresses Changed while it is active, for example during
        /// bulk updates.
        /// </summary>
        public static string LocationContextDisableChanges = "DisableChangeEvent";
        protected static readonly IResourceManager ResourceManager =
            Application.Instanz.GetRootService<IResourceManager>();
        /// <summary>
        /// Set to a new Guid by the named constructors. With the persistence constructor it stays
        /// Guid.Empty until Id is assigned or deserialized.
        /// </summary>
        private Guid _id;

        private string _customPath; // nur für LocationListView-Anzeige benutzt !!
        private string _customName;
        private string _geocodedName;
        private readonly List<LocationComponent> _locationComponents = new List<LocationComponent>(); //nur ReadOnly zugreifen!
        private GeoCoordinate _preciseCoordinate; //evtl. hinzugefügte genaue Koordinate
        private GeoRange _range; //evtl. hinzugefügter approximierter Bereich
        /// <summary>
        /// Parent in the place hierarchy. CompareTo and CustomPath both use it.
        /// </summary>
        private Location _parentLocation;
        private bool _wasImportedFromMivenia;
        private string _streetHnr;
        private string _postCode;
        private string _city;
        private string _state;
        private string _country;
		public event Action<Location> Changed;

		/// <summary>
		/// Every notification goes through here, so it holds both conditions under which
		/// subscribers are not called.
		/// </summary>
		private void OnChanged()
		{
			if (Changed == null) return;
			if (SimpleContext.InContextOf(LocationContextDisableChanges)) return;
			Changed(this);
		}
        #region Format Strings and string representation

        /// <summary>
        /// Priority: geocoded text with coordinate, then custom name, then the address parts joined
        /// by ", ". For example, with no coordinate or name, PostCode "P", City "C" and State "S"
        /// give "P C, S".
        /// </summary>
        public override string ToString()
        {
            return StringHelper.NullIfEmpty(GeocodedString()) ??
                   StringHelper.NullIfEmpty(CustomName) ??
                   string.Join(", ", Elements().ToArray());
        }

        /// <summary>
        /// Puts the custom name before the geocoded name, which is the reverse of ToString, and
        /// falls back to the joined address parts.
        /// </summary>
        public string Name
        {
            get
            {
                return StringHelper.NullIfEmpty(CustomName) ??
                       StringHelper.NullIfEmpty(GeocodedName) ??
                       string.Join(", ", Elements().ToArray());
            }
        }
        #endregion

        public string CustomName
        {
            get
            {
                // A null custom name reads as empty, so callers never get null from this property.
                return _customName ?? string.Empty;
            }
            set
            {
                _customName = value;
				OnChanged();
            }
        }

        /// <summary>
        /// Can only be set from within the class: by the constructor, CopyGeocoded, RemoveGeocoding
        /// and RestoreFromSnapshot.
        /// </summary>
        public string GeocodedName
        {
            get
            {
                return _geocodedName;
            }
            private set
            {
                _geocodedName = value;
				OnChanged();
            }
        }

		public string StreetHnr
		{
			get { return _streetHnr; }
			set
			{
				_streetHnr = value;
				OnChanged();
			}
		}

		public string PostCode
		{
			get { return _postCode; }
			set
			{
				_postCode = value;
				OnChanged();
			}
		}

		public string City
		{
			get { return _city; }
			set
			{
				_city = value;
				OnChanged();
			}
		}

		public string State
		{
			get { return _state; }
			set
			{
				_state = value;
				OnChanged();
			}
		}

		public string Country
		{
			get { return _country; }
			set
			{
				_country = value;
				OnChanged();
			}
		}

        /// <summary>
        /// Short form of the address, without the street: "PostCode P" when only a post code is
        /// set, the city alone when only a city is set, "P C" when both are set, then State, then
        /// Country, else empty.
        /// </summary>
        public string Short
        {
            get
            {
                if (!string.IsNullOrEmpty(PostCode) ||
                    !string.IsNullOrEmpty(City))
                {
                    if (string.IsNullOrEmpty(City)) return "PostCode " + PostCode;
                    if (string.IsNullOrEmpty(PostCode)) return City;
                    return string.Format("{0} {1}", PostCode, City);
                }
                if (!string.IsNullOrEmpty(State))
                    return State;
                if (!string.IsNullOrEmpty(Country))
                    return Country;
                return string.Empty;
            }
        }

        #region Import/Export

        /// <summary>
        /// Returns the backing list itself. Adding to it directly skips Changed, while AddComponent
        /// raises it.
        /// </summary>
        public IList<LocationComponent> LocationComponents
        {
            get
            {
                return _locationComponents;
            }
        }
        public bool WasImportedFromMivenia
        {
            get
            {
                return _wasImportedFromMivenia;
            }
            set
            {
                _wasImportedFromMivenia = value;
            }
        }

        #endregion

        /// <summary>
        /// This and Range are kept mutually exclusive by AddPreciseCoordinate and
        /// AddApproximatedRange, but CopyGeocoded and RestoreFromSnapshot set both as given.
        /// </summary>
        public GeoCoordinate PreciseCoordinate
        {
            get { return _preciseCoordinate; }
            private set { _preciseCoordinate = value; }
        }

        public GeoRange Range
        {
            get { return _range; }
            private set { _range = value; }
        }
        /// <summary>
        /// Cached. When empty, the path is built from the hierarchy on read and kept, so later
        /// parent changes show up only after it is reset to null or empty.
        /// </summary>
        public string CustomPath
        {
            get
            {
                if (string.IsNullOrEmpty(_customPath))
                    _customPath = LocationHelper.HierarchicalPath(this);
                return _customPath;
            }
            set { _customPath = value; }
        }
        public Location ParentLocation
        {
            get
            {
                return _parentLocation;
            }
            set { _parentLocation = value; }
        }
        /// <summary>
        /// A precise coordinate wins. Otherwise the center of the range is used, and null when
        /// neither is set.
        /// </summary>
        public GeoCoordinate CenterCoordinate
        {
            get { return PreciseCoordinate ?? (Range == null ? null : Range.Center()); }
        }

        /// <summary>
        /// Used only for persistence and for ParentLocation in CreateFor. All fields keep their
        /// defaults until the framework fills them.
        /// </summary>
        private Location()
        {
        }

        private Location(string name, bool fromGeocoder)
        {
            _id = Guid.NewGuid();
            // The name goes into exactly one of the two name slots and the other is set to empty.
            // No Changed event fires yet, because no subscriber can exist during construction.
            GeocodedName = fromGeocoder ? name : string.Empty;
            CustomName = fromGeocoder ? string.Empty : name;
            PreciseCoordinate = null;
            Range = null;
        }

        public static Location FromPersistency()
        {
            return new Location();
        }

        public static Location FromGeocoder(string name)
        {
            return new Location(name, true);
        }

        public static Location FromUser(string name)
        {
            return new Location(name, false);
        }

        public string Note { get; set; }

        /// <summary>
        /// Stored as one joined string through CommaSeparated, which is what is serialized as
        /// "fotoPath"; PhotoDescriptions works the same way.
        /// </summary>
        public IEnumerable<string> PhotoPathes
        {
            get { return CommaSeparated.SplitFromString(PhotoPathesJoined); }
            set { PhotoPathesJoined = CommaSeparated.JoinFromArray(value); }
        }

        public IEnumerable<string> PhotoDescriptions
        {
            get { return CommaSeparated.SplitFromString(PhotoDescriptionsJoined); }
            set { PhotoDescriptionsJoined = CommaSeparated.JoinFromArray(value); }
        }

        private string PhotoPathesJoined { get; set; }
        private string PhotoDescriptionsJoined { get; set; }
        /// <summary>
        /// A concrete Location always reports NoLocation here.
        /// </summary>
        public Silhouette Silhouette { get { return Silhouette.NoLocation; }}

        public string ImageTitle
        {
            // A localized message with Name filled in.
            get { return ResourceManager.GetMessage("foto_von_0_", Name); }
        }

        public bool IsNotNull
        {
            get { return true; }
        }

        /// <summary>
        /// Uses the geocoded name, or the custom name if that is empty. A name without a coordinate
        /// gives empty text, because only the coordinate makes this "geocoded".
        /// </summary>
        public string GeocodedString()
        {
            GeoCoordinate center = CenterCoordinate;
            string name = string.IsNullOrEmpty(GeocodedName) ? CustomName : GeocodedName;
            if (center != null && !string.IsNullOrEmpty(name))
                return string.Format("{0} ({1})", name, center);
            if (center != null)
                return center.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Takes over only the geocoding results (components, coordinate, range, geocoded name).
        /// The custom name and the address fields stay as they are.
        /// </summary>
        public void CopyGeocoded(Location geoCoded)
        {
            _locationComponents.Clear();
            foreach (LocationComponent component in geoCoded._locationComponents)
                _locationComponents.Add(component);
            PreciseCoordinate = geoCoded.PreciseCoordinate;
            Range = geoCoded.Range;
            GeocodedName = geoCoded.GeocodedName;
			// The GeocodedName setter has already raised Changed once, so subscribers can get two
			// notifications from one copy.
			OnChanged();
        }

        /// <summary>
        /// Undoes everything CopyGeocoded sets, but keeps the custom name and the address fields.
        /// </summary>
        public void RemoveGeocoding()
        {
            _locationComponents.Clear();
            PreciseCoordinate = null;
            Range = null;
            GeocodedName = string.Empty;
            OnChanged();
        }

        public void AddComponent(LocationComponent locationComponent)
        {
            _locationComponents.Add(locationComponent);
			OnChanged();
        }

        /// <summary>
        /// A non-null range discards any precise coordinate. Null only clears the range. Neither
        /// this method nor AddPreciseCoordinate raises Changed.
        /// </summary>
        public void AddApproximatedRange(GeoRange range)
        {
            Range = range;
            if (range != null)
                PreciseCoordinate = null;
        }

        public void AddPreciseCoordinate(GeoCoordinate preciseCoordinate)
        {
            PreciseCoordinate = preciseCoordinate;
            if (preciseCoordinate != null)
                Range = null;
        }

        /// <summary>
        /// Builds the address parts in order: street, post code and city, state, country. Empty
        /// parts are left out. It reads the fields, the same data the public address properties
        /// expose.
        /// </summary>
        public IEnumerable<string> Elements()
        {
            List<string> elements = new List<string>();
            if (!string.IsNullOrEmpty(this._streetHnr)) elements.Add(this._streetHnr);
            if (!string.IsNullOrEmpty(this._postCode) ||
                    !string.IsNullOrEmpty(this._city))
            {
                // Follows the same post code and city rules as Short, so both display forms stay
                // in line.
                if (string.IsNullOrEmpty(this._city)) elements.Add("PostCode " + this._postCode);
                else if (string.IsNullOrEmpty(this._postCode)) elements.Add(this._city);
                else elements.Add(string.Format("{0} {1}", this._postCode, this._city));
            }
            if (!string.IsNullOrEmpty(this._state)) elements.Add(this._state);
            if (!string.IsNullOrEmpty(this._country)) elements.Add(this._country);
            return elements;
        }

        /// <summary>
        /// Writes the fields directly, so no Changed event fires per field. The single notification
        /// comes from RemoveGeocoding at the end, which also clears the geocoded name.
        /// </summary>
        public void ClearAddressData()
        {
            this._customName = string.Empty;
            this._streetHnr = string.Empty;
            this._postCode = string.Empty;
            this._city = string.Empty;
            this._state = string.Empty;
            this._country = string.Empty;

            RemoveGeocoding();
        }

        /// <summary>
        /// Checks only the custom name and the address fields. A location that has only a geocoded
        /// name or a coordinate still counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(this._customName) &&
                    string.IsNullOrEmpty(this._streetHnr) && 
                    string.IsNullOrEmpty(this._postCode) && 
                    string.IsNullOrEmpty(this._city) &&
                    string.IsNullOrEmpty(_state) && 
                    string.IsNullOrEmpty(_country); ;
        }

        /// <summary>
        /// Raises Changed without changing any data, so subscribers can refresh.
        /// </summary>
        public void Touch()
        {
            OnChanged();
        }

        #region Comparing

        /// <summary>
        /// Orders locations by a fixed chain of fields. The first non-zero comparison decides the
        /// result.
        /// </summary>
        public int CompareTo(object other)
        {
            Location otherLocation = other as Location;
            // A non-Location, including null, always counts as smaller in this direction.
            if (otherLocation == null) return -1;
            
            int result = 0;
            // Each step runs only while result is still 0, so putting CustomPath first makes the
            // hierarchical path the main sort key.
            this.CompareString(CustomPath, otherLocation.CustomPath, ref result)
                .CompareString(CustomName, otherLocation.CustomName, ref result)
                .CompareLocation(ParentLocation, otherLocation.ParentLocation, ref result)
                .CompareBool(WasImportedFromMivenia, otherLocation.WasImportedFromMivenia, ref result)
                .CompareString(StreetHnr, otherLocation.StreetHnr, ref result)
                .CompareString(PostCode, otherLocation.PostCode, ref result)
                .CompareString(City, otherLocation.City, ref result)
                .CompareString(State, otherLocation.State, ref result)
                .CompareString(Country, otherLocation.Country, ref result);

            return result;
        }

        Location CompareString(String l, String r, ref int result)
        {
            // Ordinal comparison, so case matters and a null string sorts before any non-null one.
            if (result == 0)
                result = String.Compare(l, r, StringComparison.Ordinal);

            return this;
        }

        /// <summary>
        /// true sorts after false.
        /// </summary>
        Location CompareBool(bool l, bool r, ref int result)
        {
            if (result == 0)
                result = l && !r ? 1 : r && !l ? -1 : 0;
            return this;
        }

        /// <summary>
        /// A null parent sorts first. When both parents are set, they are compared recursively,
        /// which walks up the hierarchy.
        /// </summary>
        Location CompareLocation(Location l, Location r, ref int result)
        {
            if (result == 0)
            {
                if (l != null && r == null)
                    result = 1;
                else if (l == null && r != null)
                    result = -1;
                else if (l == null)
                    result = 0;
                else
                    result = l.CompareTo(r);
            }

            return this;
        }
        #endregion

        #region Serialization
        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Each setter writes the field directly, so loading from storage never raises Changed.
        /// </summary>
        public override IEnumerable<IAttribute> Attributes
        {
            get
            {
                yield return new GuidAttribute("id", false, _id, i => _id = i); //Auf keinen Fall ändern!!!

                // The attribute names are the stored keys, so renaming one stops existing data
                // from loading.
                yield return new StringAttribute("customName", true, _customName, s => _customName = s);

                yield return new StringAttribute("geocodedName", true, _geocodedName, s => _geocodedName = s);

                yield return new BoolAttribute("wasImportedFromMivenia", true, _wasImportedFromMivenia, b => _wasImportedFromMivenia = b);

                yield return new StringAttribute("streetHnr", true, _streetHnr, s => _streetHnr = s);
                yield return new StringAttribute("postCode", true, _postCode, s => _postCode = s);
                yield return new StringAttribute("city", true, _city, s => _city = s);
                yield return new StringAttribute("state", true, _state, s => _state = s);
                yield return new StringAttribute("country", true, _country, s => _country = s);
                yield return new StringAttribute("fotoPath", true, PhotoPathesJoined, (s => PhotoPathesJoined = s));
                yield return new StringAttribute("fotoDescr", true, PhotoDescriptionsJoined, (s => PhotoDescriptionsJoined = s));
                yield return new StringAttribute("note", true, Note, s => Note = s);
            }
        }

        /// <summary>
        /// The node names must match the cases in CreateFor, otherwise loading a node throws there.
        /// </summary>
        public override IEnumerable<ISerializable> Nodes
        {
            get
            {
                yield return new SerializableList<LocationComponent>("LocationComponents", _locationComponents, false);
                yield return new SerializableReference("PreciseCoordinate",_preciseCoordinate);
                yield return new SerializableReference("Range", _range);
                yield return new SerializableReference("ParentLocation", _parentLocation);
            }
        }

        /// <summary>
        /// Creates the target for each stored child node. The reference lambdas assign a new empty
        /// object to the field, which is then filled from storage.
        /// </summary>
        public override ISerializable CreateFor(string nodeName)
        {
            switch (nodeName)
            {
                case "LocationComponents":
                    // Components read from storage are appended to the existing list through the
                    // local factory below.
                    return new SerializableList<LocationComponent>(nodeName, _locationComponents, CreateLocationComponent, false);
                case "PreciseCoordinate":
                    return new SerializableReference(nodeName,(t => _preciseCoordinate = new GeoCoordinate()), null);
                case "Range":
                    return new SerializableReference(nodeName,(t => _range = new GeoRange()), null);
                case "ParentLocation":
                    // The parent is built with the persistence constructor, so its Id comes from
                    // the stored data.
                    return new SerializableReference(nodeName,(t => _parentLocation = new Location()), null);
                default:
                    throw new ArgumentException(string.Format("nodeName=<{0}> unknown for {1}", nodeName, GetType().Name));
            }
            // ReSharper disable once LocalFunctionHidesMethod
            LocationComponent CreateLocationComponent(string n) { return new LocationComponent(); }
        }


        #endregion

        /// <summary>
        /// The three arrays are matched by position, so adding a property needs a name, a type and
        /// a value at the same index. Reading CustomPath here may compute and cache it.
        /// </summary>
        public BoSnapshot CreateSnapshot()
        {
            return new BoSnapshot(
                new[] { nameof(this.CustomPath), nameof(this.CustomName), nameof(this.GeocodedName), nameof(this.PreciseCoordinate), nameof(this.Range), nameof(this.ParentLocation), 
                      nameof(this.WasImportedFromMivenia), nameof(this.StreetHnr), nameof(this.PostCode), nameof(this.City), nameof(this.State), nameof(this.Country) },
                new Type[] { typeof(string), typeof(string), typeof(string), typeof(GeoCoordinate), typeof(GeoRange), typeof(Location), 
                      typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) },
                new Object[] { StringHelper.NotNull(this.CustomPath), StringHelper.NotNull(this.CustomName), StringHelper.NotNull(this.GeocodedName), this._preciseCoordinate, this._range, this._parentLocation, 
                      this._wasImportedFromMivenia, StringHelper.NotNull(this.StreetHnr), StringHelper.NotNull(this.PostCode), StringHelper.NotNull(this.City), StringHelper.NotNull(this.State), StringHelper.NotNull(this.Country) }
                );
        }

        /// <summary>
        /// Goes through the property setters, so Changed can fire once per property. Entries that
        /// are missing or have a different type come back as default values, which means null here.
        /// </summary>
        public void RestoreFromSnapshot(BoSnapshot snapshot)
        {
            this.CustomPath = snapshot.Get<String>(nameof(this.CustomPath));
            this.CustomName = snapshot.Get<String>(nameof(this.CustomName));
            this.GeocodedName = snapshot.Get<String>(nameof(this.GeocodedName));
            this.PreciseCoordinate = snapshot.Get<GeoCoordinate>(nameof(this.PreciseCoordinate));
            this.Range = snapshot.Get<GeoRange>(nameof(this.Range));
            this.ParentLocation = snapshot.Get<Location>(nameof(this.ParentLocation));
            this.StreetHnr = snapshot.Get<String>(nameof(this.StreetHnr));
            this.PostCode = snapshot.Get<String>(nameof(this.PostCode));
            this.City = snapshot.Get<String>(nameof(this.City));
            this.State = snapshot.Get<String>(nameof(this.State));
            this.Country = snapshot.Get<String>(nameof(this.Country));
        }

        /// <summary>
        /// The same text as Short.
        /// </summary>
        public string ShortDisplay
        {
            get { return Short; }
        }

    }
}
