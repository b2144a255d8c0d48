/*
 * Tracks which location an event refers to, as a Guid, so that the location text box can take part
 * in change detection with undo and redo. InitializeLocation and ChangeLocation both pass the
 * location's Id, or Guid.Empty for null, to SetContent and differ only in the flag they pass. The
 * overridden hooks keep an initial, a current and a redo id. DisplayCurrentContent turns the
 * current id back into the name and geocoded text shown in the two boxes.
 */
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.states.custom;
using System;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.person.events
{
  public class EventLocationChangeState : CustomChangeState<Guid>
  {
    #region Private Fields

    private readonly ILocationService locationService;

    private readonly TextBox txtLocation;

    private readonly TextBox txtGeocoded;


    private Guid initialLocationId = Guid.Empty;

    private Guid redoLocationId = Guid.Empty;

    private Guid currentLocationId = Guid.Empty;

    #endregion Private Fields

    #region Public Constructors

    public EventLocationChangeState(ILocationService locationService, TextBox txtEventLocation, TextBox txtEventGeocoded)
    {
      Name = txtEventLocation.Name;
      txtLocation = txtEventLocation;
      txtGeocoded = txtEventGeocoded;
      this.locationService = locationService;
    }

    #endregion Public Constructors

    #region Public Properties

    public override Control WatchedControl
    {
      get { return txtLocation; }
    }

    #endregion Public Properties

    #region Public Methods

    public void InitializeLocation(Location location)
    {
      SetContent(true, (location != null) ? (location.Id) : (Guid.Empty));
    }

    public void ChangeLocation(Location location)
    {
      SetContent(false, (location != null) ? (location.Id) : (Guid.Empty));
    }

    #endregion Public Methods

    #region Protected Methods

    protected override void InitializeContent(Guid content)
    {
      initialLocationId = content;
      currentLocationId = content;
    }

    protected override bool CompareToInitial(Guid content)
    {
      return content == initialLocationId;
    }

    protected override void SetCurrentContent(Guid content)
    {
      currentLocationId = content;
    }

    protected override void SaveContent()
    {
      initialLocationId = currentLocationId;
    }

    /// <summary>
    /// Undo jumps back to the last saved id rather than stepping back one change, and it keeps the
    /// replaced id so that Redo can restore it. For example, with initial A and current B, Undo
    /// sets current to A and redo to B.
    /// </summary>
    protected override void UndoContent()
    {
      redoLocationId = currentLocationId;
      currentLocationId = initialLocationId;
    }

    protected override void RedoContent()
    {
      currentLocationId = redoLocationId;
    }

    protected override void DisplayCurrentContent()
    {
      // Guid.Empty means no location, so both boxes are cleared without a service lookup. A lookup
      // result that is not a Location also clears them.
      ILocation locationNoLazyLoad = ((currentLocationId != Guid.Empty) ? (locationService.GetLocation(currentLocationId)) : ((ILocation)(null)));
      Location location = (locationNoLazyLoad as Location);
      txtLocation.Text = ((location != null) ? (location.Name) : (string.Empty));
      txtGeocoded.Text = ((location != null) ? (location.GeocodedString()) : (string.Empty));
    }

    #endregion Protected Methods
  }
}
