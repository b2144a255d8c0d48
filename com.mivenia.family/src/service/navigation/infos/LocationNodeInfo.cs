/*
 * Describes a node for a stored Location object. Unlike the name-based infos, its key is the
 * object's serialization Id, so two locations with the same name still get separate nodes. The
 * display text is the location's name.
 */
#region Usings


  using com.mivenia.family.businessobjects.location;
  using com.mivenia.family.businessobjects.person.interfaces;
  using com.mivenia.family.dialog.anwendungsdialog.navigation;
  using com.mivenia.family.service.navigation.comparer;
  using com.mivenia.framework.common.serializing;

#endregion

namespace com.mivenia.family.service.navigation.infos {
	internal class LocationNodeInfo : INodeInfo {

		#region Constructor

		/// <summary>Initialisiert eine neue Instanz der <see cref="LocationNodeInfo"/>-Klasse</summary>
		/// <param name="location">Namensquelle für diese NodeInfo</param>
		public LocationNodeInfo(Location location) {

			Location = location;
			// The cast throws InvalidCastException if the location is not a SerializableObject,
			// and a null location throws here.
			Key = ((SerializableObject)location).Id.ToString();
			Display = location.Name;
			IsTranslatable = false;
			ToolTip = null;
			ImageIndex = LocationTreeIcons.ImageIndex(LocationTreeIcons.Location);
			// The Tag points back to this info, which gives tree code access to the Location.
			// TextNodeComparer ignores Tag, so siblings still sort by name.
			Tag = this;

			NodeComparer = new TextNodeComparer();

		}

    #endregion

		#region Properties

		public Location Location { get; private set; }

    public string Key { get; private set; }

    public string Display { get; private set; }

    public bool IsTranslatable { get; private set; }

    public string ToolTip { get; private set; }

    public int ImageIndex { get; private set; }

    public object Tag { get; private set; }

    public INodeComparer NodeComparer { get; private set; }

    #endregion

	}
}
