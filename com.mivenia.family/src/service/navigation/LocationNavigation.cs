/*
 * Builds a navigation tree of locations on top of the generic tree navigation, sorting each
 * location into name, post code, city and country sections. The constructor subscribes to the tree
 * view's drag event, and drags of concrete Location objects are re-raised as ObjectDrag. Each
 * added location also gets a Changed handler, which removes it and files it again so its sections
 * follow its current values.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.navigation.infos;

namespace com.mivenia.family.service.navigation {
  /// <summary>
  /// Provides access to the views of the locations.
  /// </summary>
  public class LocationNavigation : TreeNavigation<ILocation, LocationTreeSection> {

    /// <summary>
    /// The name of the location object has been dragged.
    /// </summary>
    public event Action<Location> ObjectDrag;

#region -------------
#region Konstruktion
#region Initialisierung

    /// <summary>
    /// Creates a navigation provider for locations.
    /// </summary>
    /// <param name="treeView">required</param>
    /// <param name="resources">required</param>
    public LocationNavigation(ITreeView<ILocation> treeView, IResourceManager resources)
        : base(treeView, resources) {
      treeView.ObjectDrag += onObjectDrag;
    }

#endregion Initialisierung
#endregion Konstruktion
#endregion -------------


#region Event handlers

    /// <summary>
    /// Gets called when the name of a location has been dragged.
    /// </summary>
    private void onObjectDrag(ILocation location) {
      // Only concrete Location instances are forwarded; any other ILocation is ignored, and
      // nothing is raised when ObjectDrag has no subscribers.
      var loc = location as Location;
      if (loc == null) return;
      if (ObjectDrag != null) ObjectDrag(loc);
    }

    void onLocationObjectChanged(ILocation location) {
      // Removal comes first so the location's old section entries are gone before entries for its
      // new values are added.
      RemoveObject(location);
      AddObjectToSections(location as Location);
    }

#endregion Event handlers


#region TreeNavigation member

    protected override LocationTreeSection NoSection { get { return LocationTreeSection.None; } }

    protected override IEnumerable<LocationTreeSection> TreeSections {
      get {
        return TreeNodeHelper.AllLocationNodeSections();
      }
    }

    /// <summary>
    /// Liefert Text für diese Kategorie.
    /// </summary>
    protected override string SectionKey(LocationTreeSection section) {
      return TreeNodeHelper.SectionName(section);
    }

    /// <summary>
    /// The tooltip template is ignored; the node info wraps the location, which is null if it is
    /// not a Location.
    /// </summary>
    protected override INodeInfo CreateNodeInfo(ILocation location, string tooltipTemplate) {
      return new LocationNodeInfo(location as Location);
    }

    protected override void AddObjectToAdditionalSections(ILocation location) {
      var loc = location as Location;
      if (loc == null) return;
      loc.Changed += onLocationObjectChanged;
    }

    protected override void AddObjectToSections(ILocation location) {

      var loc = location as Location;

      // A non-Location input leaves display null, so the location is added to no section.
      var display = loc == null ? null : new LocationDisplay(loc);

      var name = display;
      if (name != null) {

        // Each section needs a non-empty value. For example, a location with a name and city but
        // an empty post code and country appears only under Names and Cities.
        if (!string.IsNullOrEmpty(loc.Name))
          AddNodeInfo(true, LocationTreeSection.Names, loc, new List<INodeInfo>());

        if (!string.IsNullOrEmpty(name.PostCode))
          AddNodeInfo(true, LocationTreeSection.PostCodes, loc, new[] { new PostCodeNodeInfo(name.PostCode) });

        if (!string.IsNullOrEmpty(name.City))
          AddNodeInfo(true, LocationTreeSection.Cities, loc, new[] { new CityNodeInfo(name.City) });

        if (!string.IsNullOrEmpty(name.Country))
          AddNodeInfo(true, LocationTreeSection.Countries, loc, new[] { new CountryNodeInfo(name.Country) });

      }

    }

    protected override int SectionImageIndex(LocationTreeSection section) {
      return TreeNodeHelper.ImageIndex(section);
    }

    protected override ILocation ObjectOfNode(ITreeNode node) {
      // Nodes whose tag is not a LocationNodeInfo yield null.
      return (node.Tag as LocationNodeInfo)?.Location;
    }

    protected override string TooltipTemplate(LocationTreeSection section, ILocation location) {
      // Both tooltip overloads return an empty template for every section and node.
      return string.Empty;
    }

    protected override string TooltipTemplate(ITreeNode node) {
      return string.Empty;
    }

#endregion TreeNavigation member
  }
}
