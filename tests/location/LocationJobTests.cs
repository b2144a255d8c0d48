/*
 * Runs location features of the family program end to end: creating, geocoding and choosing
 * locations in the location dialog, the dialog that lists locations before they are saved, undoing
 * a change of address, the location tree, and direct look-ups at the map service. MapServer starts
 * a local Python map service on a free port and exposes its base URL. Tests write that URL into
 * the maps URL setting before any geocoding. Program-level tests hand a helper to ProgramHost.Run,
 * which runs it on the program thread. Helpers that open a modal dialog first start a WinForms
 * timer that polls for the dialog, drives its controls and closes it, so the blocking call can
 * return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.location.eximp;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.files;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using com.mivenia.tests.businessobjects;
using Xunit;
using Application = com.mivenia.framework.common.Application;
using Settings = com.mivenia.family.Properties.Settings;

namespace com.mivenia.tests.location
{
    /// <summary>The map-service stand-in (stubs/maps/mapserver.py) on a free port of this machine.</summary>
    public sealed class MapServer : IDisposable
    {
        /// <summary>
        /// The script's process, killed if still running and released in Dispose.
        /// </summary>
        private readonly Process server;

        public MapServer()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder, one parent at a time, until it reaches a
            // folder that holds the script.
            while (!File.Exists(Path.Combine(folder, "stubs", "maps", "mapserver.py")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Port 0 lets the script take any free port. Standard output is redirected because the
            // chosen port is read from its first line.
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(folder, "stubs", "maps", "mapserver.py") + "\" --port 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Standard error is read asynchronously and thrown away, so its redirected pipe is
            // drained and cannot fill up while the tests run.
            server.ErrorDataReceived += (sender, e) => { };
            server.BeginErrorReadLine();
            // Blocks until the script prints its port; an output of 51234 makes the URL end in
            // :51234.
            Url = "http://localhost:" + server.StandardOutput.ReadLine().Trim();
        }

        public string Url { get; }

        public void Dispose()
        {
            // The script is killed only if it has not already exited, and the process object is
            // released in either case.
            if (!server.HasExited)
            {
                server.Kill();
            }
            server.Dispose();
        }
    }

    /// <summary>
    /// Locations made in the location dialog, geocoded through the map service and chosen for a person,
    /// whose home the map of all persons' places then shows.
    /// </summary>
    [Collection("Programm")]
    public class LocationJobTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test, because xUnit builds a new instance of the class per test;
        /// the loaded family uses it, and Dispose deletes it with everything in it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "locationtests-" + Guid.NewGuid().ToString("N"));

        public LocationJobTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LocationsAreMadeGeocodedAndChosenForAPersonWhoseHomeTheMapShows()
        {
            // The server stays up for the whole program run, because the geocoding and the map of
            // all places both call it.
            using (var server = new MapServer())
            {
                ProgramHost.Run(program =>
                {
                    program.Start();
                    Assert.Equal(3, program.LoadFamily(ProgramHost.Familie, folder));
                    // The server's URL is passed through to the helper, which writes it into the
                    // settings on the program thread.
                    string[] shown = program.OnProgramThread(MakeGeocodeAndChoose, server.Url);
                    // Errors are read while the program is still open, and they must be empty as
                    // well as the values matching.
                    string[] errors = program.Errors();
                    Assert.True(program.Close());
                    Assert.Empty(errors);
                    Assert.Equal(new[]
                    {
                        "Stephansdom, Stephansplatz 3, 1010 Wien, Österreich (48.208493 N; 16.373132 E)",
                        "Stephansplatz 3, 1010 Wien",
                        "Gartenhaus (48.2105 N; 16.3602 E)",
                        "Karl Huber *1890",
                        DallaNorApplication.DialogConstants.Location,
                        "Karl at 48.208493, 16.373132"
                    }, shown);
                });
            }
        }

        /// <summary>
        /// In the location dialog: a new location named and geocoded, a second one with typed coordinates;
        /// the first, chosen as Karl's address as the person dialog does it and shown again, keeps its geocoded
        /// address parts; then the map of all persons' places.
        /// </summary>
        private static string[] MakeGeocodeAndChoose(Hauptdialog main, string mapsUrl)
        {
            // Points geocoding at the local server. It has to be set before the Geocode command
            // runs.
            Settings.Default["GoogleMapsUrl"] = mapsUrl;
            main.Dialogwechsel(DallaNorApplication.DialogConstants.Location);
            var dialog = (DlgLocation)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            var locations = main.GetService<ILocationService>();

            // A new location is created, and its name and town are typed in before GeocodeLocation
            // runs on it.
            dialog.GetCommand(DallaNorCommandNames.CreateNewLocation).Execute();
            dialog.Controls.Find("txtCustomName", true).Single().Text = "Stephansdom";
            dialog.Controls.Find("txtCity", true).Single().Text = "Wien";
            dialog.GetCommand(DallaNorCommandNames.GeocodeLocation).Execute();

            dialog.GetCommand(DallaNorCommandNames.CreateNewLocation).Execute();
            dialog.Controls.Find("txtCustomName", true).Single().Text = "Gartenhaus";
            dialog.Controls.Find("txtCoordinates", true).Single().Text = "48.2105, 16.3602";
            // This location is not geocoded. Validating the children commits the typed coordinates
            // the way leaving the field would.
            dialog.ValidateChildren();

            Location dom = locations.LocationByCustomName("Stephansdom");
            var karl = main.GetService<IPersonService>().PersonList.First(p => p.Rufname == "Karl");
            // Both the person's own address list and the location service are given the link, the
            // way the person dialog does it.
            karl.AddAddressLocation(dom.Id, string.Empty);
            locations.AddAddressToPerson(dom, karl);
            // Selecting the location refills the persons grid, which is read for the fourth
            // returned value.
            locations.OnLocationSelected(dom);
            var persons = (DataGridView)dialog.Controls.Find("gridPersons", true).Single();

            // The command writes the map file whose name the map service holds. The file is then
            // searched as text for the person and the coordinates.
            main.GetCommand("ShowLocationsOfAllPersons").Execute();
            string map = File.ReadAllText(main.GetService<IMapService>().MapfileName);
            // Coordinates appear as latitude N and longitude E in the geocoded string, but the map
            // file writes longitude first, hence the search for LonLat (16.373132, 48.208493).
            return new[]
            {
                dom.GeocodedString(),
                LocationHelper.StreetHnr(dom) + ", " + dom.PostalCode() + " " + dom.Locality(),
                locations.LocationByCustomName("Gartenhaus").GeocodedString(),
                string.Join(",", persons.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue)),
                DialogManagerBase.Instanz.CurrentDialog.Name,
                (map.Contains("Karl") ? "Karl" : "nobody") + " at " + (map.Contains("LonLat (16.373132, 48.208493)") ? "48.208493, 16.373132" : "no place")
            };
        }

        [Fact]
        public void TheReviewCountsAndFindsOnlyTheLocationsLeftAfterOneIsRemoved()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                Assert.Equal(3, program.LoadFamily(ProgramHost.Familie, folder));
                // The two comma-separated names become two new locations handed to the dialog.
                string[] counted = program.OnProgramThread(RemoveOneInTheReview, "Stephansdom,Gartenhaus");
                Assert.True(program.Close());
                // Removing the first of two rows leaves one; searching for "haus" still matches
                // Gartenhaus, so one row remains; and one location is counted.
                Assert.Equal(new[] { "1", "1", "1" }, counted);
            });
        }

        [Fact]
        public void TheReviewOfTheLocationsToSaveShowsTheirTown()
        {
            using (var server = new MapServer())
            {
                ProgramHost.Run(program =>
                {
                    program.Start();
                    Assert.Equal(3, program.LoadFamily(ProgramHost.Familie, folder));
                    string[] shown = program.OnProgramThread(ReviewLocationsToSave, server.Url);
                    Assert.True(program.Close());
                    // The row shows the name together with the postal code and town that geocoding
                    // filled in.
                    Assert.Equal(new[] { "Stephansdom", "1010", "Wien" }, shown);
                });
            }
        }

        /// <summary>
        /// Locations handed to the review; its first row is removed with Entfernen, as a user does, then the
        /// rows are searched for part of a name and the review is closed; returns the rows left, the rows found and
        /// the locations the review counts.
        /// </summary>
        private static string[] RemoveOneInTheReview(Hauptdialog main, string names)
        {
            var locations = main.GetService<ILocationService>();
            // Each name becomes a new location, added to the service and wrapped as one row for
            // the dialog.
            var reviews = names.Split(',').Select(name => new LocationReview(locations.AddLocation(Location.FromUser(name)))).ToList();
            var shown = new List<string>();
            // The dialog is modal, so this timer's ticks run while ReviewExportedLocations blocks.
            // Each tick looks for a grid named _grid on any open form.
            var look = new Timer { Interval = 200 };
            look.Tick += (sender, e) =>
            {
                var grid = System.Windows.Forms.Application.OpenForms.Cast<Form>()
                                  .SelectMany(f => f.Controls.Find("_grid", true)).OfType<DataGridView>().FirstOrDefault();
                // Keeps polling while the dialog is not open yet or its rows are not bound yet.
                if (grid == null || grid.Rows.Count == 0)
                {
                    return;
                }
                // Stopped before anything is clicked, so that no later tick drives the dialog a
                // second time.
                look.Stop();
                // Only the first row is selected, so the Remove button takes away exactly one
                // location.
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                ((Button)grid.FindForm().Controls.Find("_btnRemove", true).Single()).PerformClick();
                shown.Add(grid.Rows.Count.ToString());
                grid.FindForm().Controls.Find("_txtSearch", true).Single().Text = "haus";
                shown.Add(grid.Rows.Count.ToString());
                // Closing the form ends the modal call. The count is read only after that.
                grid.FindForm().Close();
            };
            look.Start();
            DlgReviewExportedLocations.ReviewExportedLocations(reviews);
            // Released once the dialog has closed; it was already stopped inside the tick.
            look.Dispose();
            // Read after the dialog returns, so it reflects the removal made there.
            shown.Add(DlgReviewExportedLocations.CountTouchedLocations.ToString());
            return shown.ToArray();
        }

        /// <summary>
        /// A geocoded location handed to the review that "Alle Orte speichern" opens; its row is read while the
        /// review is shown, then the review is closed.
        /// </summary>
        private static string[] ReviewLocationsToSave(Hauptdialog main, string mapsUrl)
        {
            Settings.Default["GoogleMapsUrl"] = mapsUrl;
            var locations = main.GetService<ILocationService>();
            Location dom = locations.AddLocation(Location.FromUser("Stephansdom"));
            // Geocoding has to succeed here, or the row would have no postal code and town to
            // show.
            Assert.True(locations.GeocodeLocation(dom));
            var shown = new List<string>();
            var look = new Timer { Interval = 200 };
            look.Tick += (sender, e) =>
            {
                var grid = System.Windows.Forms.Application.OpenForms.Cast<Form>()
                                  .SelectMany(f => f.Controls.Find("_grid", true)).OfType<DataGridView>().FirstOrDefault();
                if (grid == null || grid.Rows.Count == 0)
                {
                    return;
                }
                look.Stop();
                DataGridViewCellCollection cells = grid.Rows[0].Cells;
                // Cells are read by column name with their formatted values, so the strings are
                // what the grid displays.
                shown.AddRange(new[] { "CustomName", "PostalCode", "Place" }.Select(column => Convert.ToString(cells[column].FormattedValue)));
                grid.FindForm().Close();
            };
            look.Start();
            DlgReviewExportedLocations.ReviewExportedLocations(new List<LocationReview> { new LocationReview(dom) });
            look.Dispose();
            return shown.ToArray();
        }

        [Fact]
        public void CancelledOrUndoneLocationEditsKeepTheLocationAndTheTreeFindsIt()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                Assert.Equal(3, program.LoadFamily(ProgramHost.Familie, folder));
                // The three helpers run in turn on the same loaded family, each one on the program
                // thread.
                string[] parts = program.OnProgramThread(ResetAndCancelThePlaceParts, "Stephansdom,Wien");
                string[] dates = program.OnProgramThread(UndoAndRedoAMoveInDate, "1920,1925");
                string[] selected = program.OnProgramThread(SelectInTheLocationTree, "Wien");
                Assert.True(program.Close());
                // After Reset one row is listed, Cancel makes the dialog answer False, and the
                // custom path comes back unchanged.
                Assert.Equal(new[] { "1", "False", "Stephansdom,Wien" }, parts);
                Assert.Equal(new[] { "1920", "1925" }, dates);
                Assert.Equal(new[] { "True", "Wien" }, selected);
            });
        }

        /// <summary>
        /// The parts of a place name are shown, Reset is pressed and the dialog cancelled; returns the rows after
        /// Reset, the dialog's answer and the name afterwards.
        /// </summary>
        private static string[] ResetAndCancelThePlaceParts(Hauptdialog main, string name)
        {
            Location dom = Location.FromUser("Stephansdom");
            // The custom path is the comma-separated pair passed in; after Cancel it must be the
            // same.
            dom.CustomPath = name;
            var shown = new List<string>();
            var look = new Timer { Interval = 200 };
            look.Tick += (sender, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<DlgSelectLocationParts>().FirstOrDefault();
                if (form == null)
                {
                    return;
                }
                look.Stop();
                // The one button without a dialog result is Reset. Pressing it keeps the dialog
                // open, so the rows can be counted.
                form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.None).PerformClick();
                shown.Add(form.Controls.OfType<DataGridView>().Single().Rows.Count.ToString());
                ((Button)form.CancelButton).PerformClick();
            };
            look.Start();
            // The location is passed by ref so that the dialog can replace it, but after Cancel
            // the path is expected to be unchanged.
            shown.Add(DlgSelectLocationParts.SelectLocationParts(ref dom).ToString());
            look.Dispose();
            shown.Add(dom.CustomPath);
            return shown.ToArray();
        }

        /// <summary>
        /// Karl lives at an address from the first date; the date is changed to the second, then undone and redone
        /// through the address's persons state; returns Karl's date after each.
        /// </summary>
        private static string[] UndoAndRedoAMoveInDate(Hauptdialog main, string dates)
        {
            var locations = main.GetService<ILocationService>();
            var persons = main.GetService<IPersonService>();
            Location home = locations.AddLocation(Location.FromUser("Gartenhaus"));
            var karl = persons.PersonList.First(p => p.Rufname == "Karl");
            karl.AddAddressLocation(home.Id, dates.Split(',')[0]);
            locations.AddAddressToPerson(home, karl);
            // The date is changed between the two SetRelationship calls, the first with true and
            // the second with false. Undo then gives back 1920 and Redo gives 1925.
            var state = new PersonsOfAddressChangeState(persons, locations);
            state.SetRelationship(true, home);
            karl.AddressLocations.Single(a => a.LocationId == home.Id).DateMovedIn = dates.Split(',')[1];
            state.SetRelationship(false, home);
            var shown = new List<string>();
            state.Undo();
            // Joined with ';' so that a duplicate address entry for the same location would show
            // up as two dates.
            shown.Add(string.Join(";", karl.AddressLocations.Where(a => a.LocationId == home.Id).Select(a => a.DateMovedIn)));
            state.Redo();
            shown.Add(string.Join(";", karl.AddressLocations.Where(a => a.LocationId == home.Id).Select(a => a.DateMovedIn)));
            return shown.ToArray();
        }

        /// <summary>A location put in a location tree and shown in its names; returns whether it was shown and the location selected there.</summary>
        private static string[] SelectInTheLocationTree(Hauptdialog main, string name)
        {
            // A separate tree built for this check, with the root resource manager; it is not the
            // one in the main window.
            var tree = new LocationNavigation(new LocationTreeView(new TreeView()), Application.Instanz.GetRootService<IResourceManager>());
            Location location = main.GetService<ILocationService>().LocationByCustomName(name);
            // The location has to be added to the tree before it can be shown in the Names
            // section.
            tree.AddObject(location);
            // Returns True when the location was shown, followed by the custom name of the
            // selected object, or null if that object is not a Location.
            return new[]
            {
                tree.ShowObjectInSection(location, LocationTreeSection.Names).ToString(),
                (tree.ObjectSelectedInSection(LocationTreeSection.Names) as Location)?.CustomName
            };
        }
    }

    /// <summary>The location service's look-ups at the map service.</summary>
    [Collection("Familie")]
    public class MapServiceLookupTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own server process and folder, because xUnit creates one instance per
        /// test; Dispose removes both.
        /// </summary>
        private readonly MapServer server = new MapServer();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "maptests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Built without a person service, which is passed as null.
        /// </summary>
        private readonly LocationService locationService;

        public MapServiceLookupTests()
        {
            Familienanwendung.Starten();
            Settings.Default["GoogleMapsUrl"] = server.Url;
            Directory.CreateDirectory(folder);
            // The save path points into the temporary folder. Dispose sets it back to null before
            // deleting the folder.
            FileNames.SaveAsFileName = Path.Combine(folder, "familie.pfy");
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            // the look-ups need no person tree
            locationService = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), null);
        }

        public void Dispose()
        {
            FileNames.SaveAsFileName = null;
            Directory.Delete(folder, true);
            server.Dispose();
        }

        [Fact]
        public void APlaceTheServiceDoesNotKnowKeepsNoCoordinates()
        {
            var unknown = Location.FromUser("Entenhausen");
            // A name the server cannot resolve makes GeocodeLocation return false and leaves the
            // centre coordinate null.
            Assert.False(locationService.GeocodeLocation(unknown));
            Assert.Null(unknown.CenterCoordinate);
        }

        [Fact]
        public void ATownsAreaHasItsNorthEastCornerAboveAndRightOfItsSouthWestCorner()
        {
            var linz = Location.FromUser("Linz");
            Assert.True(locationService.GeocodeLocation(linz));
            // The north-east corner needs both a larger latitude and a larger longitude than the
            // south-west corner.
            Assert.True(linz.Range.NorthEast.Latitude > linz.Range.SouthWest.Latitude);
            Assert.True(linz.Range.NorthEast.Longitude > linz.Range.SouthWest.Longitude);
        }

        [Fact]
        public void AMovedMarkerFindsTheNearestPlacesFirst()
        {
            // The online flag is set before the reverse look-up by coordinate.
            Application.Instanz.NetworkConnectionAvailability.IsOnline = true;
            var found = locationService.GetLocationsForGeoCoordinate(GeoCoordinate.FromDoubles(48.2085, 16.3731));
            // Results come nearest first, so the cathedral close to 48.2085, 16.3731 comes before
            // the town. Only the first two results are compared.
            Assert.Equal(new[] { "Stephansdom, Stephansplatz 3, 1010 Wien, Österreich", "Wien, Österreich" },
                         found.Take(2).Select(l => l.GeocodedName));
        }

        [Fact]
        public void ThePlacePicturesAreTheSatelliteMapTheAddressMapAndTheStreetViews()
        {
            var dom = Location.FromUser("Stephansdom");
            Assert.True(locationService.GeocodeLocation(dom));
            string[] pictures = locationService.GetImagesForLocation(dom).ToArray();
            // the stand-in has street views in four directions
            Assert.Equal(6, pictures.Length);
            // Every returned path must name a file on disk that is not empty.
            Assert.All(pictures, picture => Assert.True(new FileInfo(picture).Length > 0));
        }
    }
}
