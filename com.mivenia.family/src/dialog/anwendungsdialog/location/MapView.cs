/*
 * Connects a WinForms tab that hosts a WebView2 browser to a map service. When the service raises
 * its map-changed event, the view refreshes its counters, clears the marker selection and points
 * the browser at the generated map file, creating the WebView2 core on first use. Messages posted
 * by the page (marker click, double click, drag end) arrive as JSON string dictionaries and open
 * info windows, open the linked image or update the selected-marker links. Filter checkboxes set
 * include flags on the service and regenerate the map, and the service then raises the map-changed
 * event again. Configure must run before any map event or click, because the handlers use the
 * services it stores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service.interfaces;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;
using LinkLabel = System.Windows.Forms.LinkLabel;

namespace com.mivenia.family.dialog.anwendungsdialog.location {
  public class MapView {
    /// <summary>
    /// Parses incoming web messages and also encodes strings that are spliced into executed script,
    /// so those values reach the page as quoted JSON literals.
    /// </summary>
    private readonly JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();

    private const int navigationDelayMilliseconds = 1;
    /// <summary>
    /// Initialization task created on the first navigation and awaited by every later one; it is
    /// set back to null after a failure so the next map change starts initialization again.
    /// </summary>
    private System.Threading.Tasks.Task navigateBrowserTask;
    /// <summary>
    /// Absolute URI of the map page expected right now; navigations and web messages from any other
    /// URI are rejected. Null when no map file exists.
    /// </summary>
    private string currentUrl;
    /// <summary>
    /// Incremented on every map change; an await that resumes and finds a different value knows a
    /// newer change has taken over, and stops.
    /// </summary>
    private int url_version;
    /// <summary>
    /// Id of the navigation that started last; completion events for earlier navigations are
    /// ignored.
    /// </summary>
    private ulong navigationId;

    /// <summary>
    /// Version value reported by the page and passed to image lookups; it is reset to null on each
    /// map change.
    /// </summary>
    private string version;
    /// <summary>
    /// For each item id, the first "lat#lng" string reported by a drag end since the last map
    /// change; later drags are compared against it.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> mapItemDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Also creates a hidden label that fills the browser's parent and overlays status text. It
    /// hooks FormClosed so the view detaches from the map service when the form closes.
    /// </summary>
    public MapView(Form parentForm, TabControl tabPages, WebView2 browser, Button btnRefreshMap, Button btnFilterMap,
                    Button btnFilterMapActive, Label lblPersonCount, Label lblMapItemCount, LinkLabel lnkLocationSelected, LinkLabel lnkApplyPositionChange) {
      this.parentForm = parentForm;
      this.tabPages = tabPages;
      this.browser = browser;
      info = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Visible = false };
      browser.Parent.Controls.Add(info);
      parentForm.FormClosed += FormClosedEventHandler;
      this.btnFilterMap = btnFilterMap;
      this.btnFilterMapActive = btnFilterMapActive;
      this.lblPersonCount = lblPersonCount;
      this.lblMapItemCount = lblMapItemCount;
      this.lnkLocationSelected = lnkLocationSelected;
      this.lnkApplyPositionChange = lnkApplyPositionChange;
      btnRefreshMap.Click += BtnRefreshMapClickEventHandler;
      lnkApplyPositionChange.LinkClicked += LnkApplyPositionChangeLinkClickEventHandler;
      lnkLocationSelected.LinkClicked += LnkLocationSelectedLinkClickEventHandler;
    }

    public void Configure(IMapService mapService, ILocationService locationService, IBrowserService browserService, IMessageService messageService) {
      this.mapService = mapService;
      // Removed again in FormClosedEventHandler.
      this.mapService.LocationMapChanged += OnLocationMapChanged;
      this.locationService = locationService;
      this.browserService = browserService;
      this.messageService = messageService;
    }

    
    /// <summary>
    /// The map is expected on tab index 1; setting false selects index 0.
    /// </summary>
    public bool Selected {
      get => tabPages.SelectedIndex == 1;
      set => tabPages.SelectedIndex = value ? 1 : 0;
    }

    /// <summary>
    /// Registering an aspect again replaces its checkbox, and the earlier checkbox's events are
    /// then ignored because the lookup by value no longer finds it.
    /// </summary>
    public void AddAspectCheckbox(PersonFilterAspect aspect, CheckBox checkBox) {
      aspectCheckboxes[aspect] = checkBox;
      checkBox.CheckedChanged += CheckboxCheckedChangedEventHandler;
    }

    public void AddVisibilityControl(Control control) {
      visibilityControls.Add(control);
    }

    public void MapControlsVisibility() {
      // Each control gets a visible vote only while the map tab is selected and a map file name
      // exists.
      foreach (var control in visibilityControls) 
        ControlState.Visibility.Vote("PersonenkarteUserControl", control, Selected && !string.IsNullOrEmpty(mapService.MapfileName));
      AdjustFilterButtonVisibility();
    }

    public void DeselectMarker() {
      UpdateSelectedMarker(null, false);
    }

    /// <summary>
    /// Applies a dragged position: the new point is geocoded to candidate locations and the user
    /// picks one. If the item has addresses, the geocoded data is copied into them and confirmed;
    /// otherwise the item's location is set directly.
    /// </summary>
    private void LnkApplyPositionChangeLinkClickEventHandler(object sender, LinkLabelLinkClickedEventArgs e) {
      if (mapItem == null)
        return;
      // location holds the last drag-end coordinate; an unchanged position needs no update.
      var coordinateUnchanged = Equals(mapItem.Coordinate, location);
      if (coordinateUnchanged)
        return;
      var selectedLocation = SelectCoordinate();
      if (selectedLocation != null) {
        var addresses = mapItem.Addresses.ToList();
        if (addresses.Any())
          ConfirmAddressUpdate(selectedLocation, addresses);
        else
          mapItem.UpdateLocation(selectedLocation);
      }
      // Runs even when no location was picked, so the apply link is disabled in every outcome.
      UpdateSelectedMarker(mapItem.Id, false);
    }

    private void LnkLocationSelectedLinkClickEventHandler(object sender, LinkLabelLinkClickedEventArgs e) {
      mapItem?.GotoItem();
    }

    private void ShowBrowserInformation(string message) {
      if (browser.IsDisposed)
        return;
      info.Text = message;
      info.Visible = true;
      info.BringToFront();
    }

    /// <summary>
    /// Example: {"type":"dragend","itemId":"7","lat":"48.1","lng":"11.5"} goes to
    /// MarkerPositionChanged. The version is taken from every message that passes the source, type
    /// and itemId checks, and becomes null when the message has none.
    /// </summary>
    private void WebMessageReceivedEventHandler(object sender, CoreWebView2WebMessageReceivedEventArgs args) {
      if (args.Source != currentUrl)
        return;
      var dict = jsonSerializer.Deserialize<Dictionary<string, string>>(args.WebMessageAsJson);
      if (dict == null) return;
      if (!dict.TryGetValue("type", out var type)) return;
      if (!dict.TryGetValue("itemId", out var itemId)) return;
      dict.TryGetValue("version", out version);
      if (type == "dragend" && dict.TryGetValue("lat", out var lat) && dict.TryGetValue("lng", out var lng)) {
        MarkerPositionChanged(itemId, lat, lng);
        return;
      }
      if (type == "click") {
        ShowInfoWindow(itemId);
        return;
      }
      if (type == "dblclick") {
        // A double click does not use itemId; it opens the currently selected mapItem.
        GotoMapItem(sender, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The image path is turned into an absolute URI and JSON-serialized, so it is passed to the
    /// page script as a string literal. Nothing happens before CoreWebView2 exists.
    /// </summary>
    private async void ShowInfoWindow(string itemId) {
      var locatedImage = LocatedImageForItem(itemId);
      if (locatedImage == null || browser.CoreWebView2 == null) return;
      var uri = new Uri(locatedImage.ImagePath);
      await browser.ExecuteScriptAsync("showInfoWindow(" + jsonSerializer.Serialize(uri.AbsoluteUri) + ");");
    }

    private void GotoMapItem(object sender, EventArgs e) {
      var locatedImage = LocatedImageForItem(mapItem?.Id);
      if (locatedImage == null)
        return;
      // The image is shown only when the named process is running; otherwise an info box is shown.
      if (!Io.IsProcessRunning(hg.hqn(52194)))
        messageService.ShowInfoBox("AnwendungsDialogBase.00025", "AnwendungsDialogBase.00026");
      else
        Core.ShowImageInClassic(locatedImage.ImageId);
    }

    private void BtnRefreshMapClickEventHandler(object sender, EventArgs e) {
      GenerateGoogleMap();
    }

    private void CheckboxCheckedChangedEventHandler(object sender, EventArgs eventArgs) {
      var checkBox = sender as CheckBox;
      // The aspect is found by checkbox reference; unregistered senders are ignored.
      if (checkBox == null || !aspectCheckboxes.Any(kvp => kvp.Value == checkBox))
        return;
      var aspectEntry = aspectCheckboxes.First(kvp => kvp.Value == checkBox);
      ChangeAspectInclusion(aspectEntry.Key, checkBox.Checked);
      // Regenerating leads, through the service event, to a fresh navigation.
      GenerateGoogleMap();
    }

    private LocatedImage LocatedImageForItem(string id) {
      // Returns null for an empty id or an unknown item, and otherwise the image for the page's
      // current version.
      var displayItem = !string.IsNullOrEmpty(id) ? mapService.GetMapDisplay(id) : null;
      if (displayItem == null)
        return null;
      return displayItem.LocatedImage(version);
    }
 
    private void UpdateSelectedMarker(string itemId, bool positionChanged) {
      // An empty id clears the selection and shows the placeholder text.
      mapItem = string.IsNullOrEmpty(itemId) ? null : mapService.GetMapDisplay(itemId);
      lnkLocationSelected.Text = mapItem == null ? "Nicht zugeordnet." : mapItem.Title;
      // The goto link needs an item that allows it; the apply link needs a changed position.
      lnkLocationSelected.Links[0].Enabled = mapItem != null && mapItem.CanGotoItem();
      lnkApplyPositionChange.Links[0].Enabled = mapItem != null && positionChanged;
    }

    private Location SelectCoordinate() {
      IList<Location> locations;
      // The sand timer covers only the geocoding lookup and ends before the selection dialog
      // opens.
      using (Suspender.ShowSandTimer(parentForm)) {
        locations = locationService.GetLocationsForGeoCoordinate(location);
        if (locations == null || !locations.Any())
          return null;
      }
      var locationSelected = DlgSelectLocation.SelectLocation(locations, false);
      return locationSelected;
    }

    private static void ConfirmAddressUpdate(Location geoCodedLocation, IList<Location> addresses) {
      foreach (var address in addresses) {
        // The addresses are changed before the confirmation dialog receives them.
        address.CopyGeocoded(geoCodedLocation);
      }
      DlgConfirmAddressUpdate.AddressUpdateConfirmed(addresses, geoCodedLocation);
    }

    /// <summary>
    /// Example: the first drag of item 7 to 48.1/11.5 compares against the stored coordinate and
    /// records "48.1#11.5". A later drag to 48.2 counts as changed; dragging back to 48.1 counts as
    /// unchanged. Comparisons use the strings, so "48.10" and "48.1" differ.
    /// </summary>
    private void MarkerPositionChanged(string id, string latitude, string longitude) {
      var changed = false;
      if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
        return;
      var marker = mapService.GetMapDisplay(id);
      if (marker == null)
        return;
      var geoCoordinate = GeoCoordinate.FromStrings(latitude, longitude);
      if (mapItemDictionary.ContainsKey(id)) {
        var value = mapItemDictionary[id].Split('#');
        var oldLatitude = value[0];
        var oldLongitude = value[1];
        changed = oldLatitude != latitude || oldLongitude != longitude;
      }
      else {
        // Only the first drag of an item since the last map change is checked against its stored
        // coordinate.
        changed = !Equals(marker.Coordinate, geoCoordinate);
        mapItemDictionary[id] = latitude + "#" + longitude;
      }
      // Stored for the apply link and for geocoding.
      location = GeoCoordinate.FromStrings(latitude, longitude);
      UpdateSelectedMarker(id, changed);
    }

    private async void OnLocationMapChanged() {
      if (browser.IsDisposed) return;
      // A handler with no arguments can re-post itself to the UI thread as it is and return.
      if (browser.InvokeRequired) {
        // The event carries no args which makes marshalling straightforward.
        browser.BeginInvoke(new MethodInvoker(OnLocationMapChanged));
        return;
      }
      lblPersonCount.Text = mapService.PersonsOnMap().Count().ToString(CultureInfo.InvariantCulture);
      lblMapItemCount.Text = mapService.CountCoordinates.ToString(CultureInfo.InvariantCulture);
      // Item ids, drag positions and the version belong to the previous map, so they are cleared.
      mapItemDictionary.Clear();
      version = null;
      DeselectMarker();
      var filename = mapService.MapfileName;
      // Captured before any await so a stale continuation can recognize itself.
      var thisVersion = ++url_version;
      browserService.Url = filename;
      if (string.IsNullOrEmpty(filename)) {
        currentUrl = null;
        ShowBrowserInformation("Kein Kartenausschnitt erzeugt.");
        return;
      }
      // A local path becomes a file URI; this exact string is what the source and navigation
      // checks compare against.
      var uri = new Uri(filename).AbsoluteUri;
      currentUrl = uri;
      ShowBrowserInformation("Lade Karte …");
      try {
        if (navigateBrowserTask == null)
          navigateBrowserTask = InitializeWebView2Async();
        await navigateBrowserTask;
        // Example: two quick changes get versions 1 and 2; when the first resumes, url_version is
        // 2, so only the second navigates.
        if (browser.IsDisposed || url_version != thisVersion)
          return;
        info.Visible = false;
        browser.CoreWebView2.Navigate(uri);
      }
      catch (Exception ex) {
        if (browser.IsDisposed || url_version != thisVersion)
          return;
        // Cleared so the next map change starts initialization again.
        navigateBrowserTask = null;
        ShowBrowserInformation("Navigation fehlgeschlagen: " + ex.Message);
      }
    }

    private async Task InitializeWebView2Async() {
      // The WebView2 profile lives in a per-company folder under local application data.
      var userDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                             hg.hqn(52194), AssemblyHelper.AssemblyCompany, "WebView2");
      var environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder);
      await browser.EnsureCoreWebView2Async(environment);
      // Default context menus and host objects are switched off.
      browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
      browser.CoreWebView2.Settings.AreHostObjectsAllowed = false;
      // Runs once per successful initialization, so each handler is attached only once.
      browser.CoreWebView2.WebMessageReceived += WebMessageReceivedEventHandler;
      browser.CoreWebView2.NavigationStarting += NavigationStartingEventHandler;
      browser.CoreWebView2.ProcessFailed += ProcessFailedHandler;
      // New-window requests are marked handled, so no window opens.
      browser.CoreWebView2.NewWindowRequested += (s, args) => args.Handled = true;
      // A second NavigationStarting handler records the id of each started navigation.
      browser.CoreWebView2.NavigationStarting += NavigationStartedEventHandler;
      browser.CoreWebView2.NavigationCompleted += NavigationCompletedEventHandler;
    }

    /// <summary>
    /// Visibility is refreshed right away; the new map is loaded when the service raises its event.
    /// </summary>
    private void GenerateGoogleMap() {
      mapService.GenerateGoogleMap();
      MapControlsVisibility();
    }

    /**
     * Determines if any person filter is active.
     */
    private bool AnyFilter => !aspectCheckboxes.Values.All(chk => chk.Checked);

    private void ChangeAspectInclusion(PersonFilterAspect aspect, bool include) {
      switch (aspect) {
        case PersonFilterAspect.Alive:
          mapService.IncludeAlive = include;
          break;
        case PersonFilterAspect.Dead:
          mapService.IncludeDead = include;
          break;
        case PersonFilterAspect.Underage:
          mapService.IncludeUnderage = include;
          break;
        case PersonFilterAspect.Adult:
          mapService.IncludeAdult = include;
          break;
        case PersonFilterAspect.UnknownAge:
          mapService.IncludeUnknownAge = include;
          break;
        case PersonFilterAspect.Male:
          mapService.IncludeMale = include;
          break;
        case PersonFilterAspect.Female:
          mapService.IncludeFemale = include;
          break;
        case PersonFilterAspect.UnknownGender:
          mapService.IncludeUnknownGender = include;
          break;
        default:
          // Any aspect without a case throws.
          throw new ArgumentOutOfRangeException(nameof(aspect));
      }
    }

    private void AdjustFilterButtonVisibility() {
      // Off the map tab, both filter buttons are hidden. On it, exactly one shows: the active
      // variant while any checkbox is unchecked. With no checkboxes registered, the plain button
      // shows.
      if (!Selected) {
        ControlState.Visibility.Vote("PersonenkarteUserControl", btnFilterMapActive, false);
      } else if (AnyFilter) {
        ControlState.Visibility.Vote("PersonenkarteUserControl", btnFilterMapActive, true);
        ControlState.Visibility.Vote("PersonenkarteUserControl", btnFilterMap, false);
        return;
      } else {
        ControlState.Visibility.Vote("PersonenkarteUserControl", btnFilterMap, true);
        ControlState.Visibility.Vote("PersonenkarteUserControl", btnFilterMapActive, false);
        return;
      }
      ControlState.Visibility.Vote("PersonenkarteUserControl", btnFilterMap, false);
    }

    private void FormClosedEventHandler(object sender, FormClosedEventArgs args) {
      if (mapService != null)
        mapService.LocationMapChanged -= OnLocationMapChanged;
    }

    private void NavigationStartingEventHandler(object sender, CoreWebView2NavigationStartingEventArgs args) {
      // Cancels every navigation to a URI other than the expected map, including links clicked
      // inside the page.
      if (args.Uri != currentUrl)
        args.Cancel = true;
    }

    private void ProcessFailedHandler(object sender, CoreWebView2ProcessFailedEventArgs args) {
      // Only shows the failure kind on the overlay; the browser is not recreated.
      ShowBrowserInformation("Der Kartenbrowser wurde unerwartet beendet (" + args.ProcessFailedKind + ").");
    }

    private void NavigationStartedEventHandler(object sender, CoreWebView2NavigationStartingEventArgs args) {
      navigationId = args.NavigationId;
    }

    private void NavigationCompletedEventHandler(object sender, CoreWebView2NavigationCompletedEventArgs args) {
      // Only the latest navigation counts; cancelled navigations are not reported as errors.
      if (args.NavigationId != navigationId) return;
      if (args.IsSuccess)
        info.Visible = false;
      else if (args.WebErrorStatus != CoreWebView2WebErrorStatus.OperationCanceled)
        ShowBrowserInformation("Navigation fehlgeschlagen, Code: " + args.WebErrorStatus);
    }


    /// <summary>
    /// Filter checkbox per aspect; AnyFilter reads their checked state.
    /// </summary>
    private readonly IDictionary<PersonFilterAspect, CheckBox> aspectCheckboxes = new Dictionary<PersonFilterAspect, CheckBox>();
    private readonly IList<Control> visibilityControls = new List<Control>();
    private IMapService mapService;
    private ILocationService locationService;
    /// <summary>
    /// Last coordinate reported by a drag end.
    /// </summary>
    private GeoCoordinate location;
    /// <summary>
    /// Currently selected map item; null when no marker is selected.
    /// </summary>
    private IMapItem mapItem;

    private IBrowserService browserService;
    private IMessageService messageService;

    // State holders related to Form controls

    private readonly Form parentForm;
    private readonly TabControl tabPages;
    private readonly WebView2 browser;
    private readonly Label info;

    private readonly Button btnFilterMap;
    private readonly Button btnFilterMapActive;
    private readonly Label lblPersonCount;
    private readonly Label lblMapItemCount;
    private readonly LinkLabel lnkLocationSelected;
    private readonly LinkLabel lnkApplyPositionChange;
  }
}
