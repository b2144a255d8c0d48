/*
 * Checks Core and the import code against a picture database held in a sqlite file shared by all
 * tests of the process. The static constructor sets PICDB_DATABASE and creates the file with one
 * user through the sqlite3 tool. Each test runs its body through InDomain, in a new application
 * domain. That domain always removes the registry keys afterwards. Each body first calls Connect,
 * which starts the application, writes and flushes the registry keys and logs in. The bodies then
 * export persons or locations with Core and read them back through Core queries, the import
 * classes or dialogs reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dto;
using com.mivenia.family.interfaces;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.businessobjects;
using com.mivenia.tests.gui;
using Microsoft.Win32;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.picdb
{
    /// <summary>
    /// Core and the import code against the picture-database stand-in (stubs/picdb): its data in a
    /// file of the test, its user made with the sqlite3 tool, the host's registry keys set as the
    /// README's run steps set them and removed afterwards. Each test runs in an application domain of
    /// its own that loads the assemblies from the output folder, beside picdb.dll (xunit's shadow
    /// copies have no picdb.dll beside them).
    /// </summary>
    [Collection("Familie")]
    public class PicdbTests
    {
        // the stand-in opens its file once for the process: one folder for all tests and domains
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "picdbtests-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// A static constructor runs once in every application domain, so it runs again in each
        /// domain InDomain creates. The environment variable is set every time, but the database is
        /// made only when its file is missing.
        /// </summary>
        static PicdbTests()
        {
            var database = Path.Combine(Folder, "picdb.sqlite");
            Environment.SetEnvironmentVariable("PICDB_DATABASE", database);
            if (File.Exists(database))
                return;
            Directory.CreateDirectory(Path.Combine(Folder, "temp"));
            // Runs sqlite3 from the PATH to create the user table, with a unique login, and insert
            // the one user Connect logs in with.
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", "\"" + database + "\" \"CREATE TABLE benutzer(id INTEGER PRIMARY KEY, login TEXT UNIQUE, passwort TEXT); INSERT INTO benutzer(login, passwort) VALUES('anna', 'geheim')\"") { UseShellExecute = false });
            // Waits so the file exists before any test connects.
            sqlite.WaitForExit();
        }

        private static void InDomain(CrossAppDomainDelegate test)
        {
            // The new domain loads from the output folder, as the class comment explains.
            var domain = AppDomain.CreateDomain("picdb", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                // DoCallBack runs the delegate inside the new domain. Every body here is a static
                // method, so no object state crosses domains.
                domain.DoCallBack(test);
            }
            finally
            {
                // In finally, so the keys go even when the test fails, and the next test's Connect
                // writes them anew. The registry is shared by all domains and processes.
                domain.DoCallBack(RemoveKeys);
            }
        }

        private static void RemoveKeys()
        {
            // false: a missing key is no error, so this also works when Connect failed before
            // writing it.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\mivenia", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\PictureDB", false);
        }

        private static void Connect()
        {
            Familienanwendung.Starten();
            // Mono writes its registry lazily: the stand-in reads the key from disk, so it is flushed
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\mivenia"))
            {
                // The program folder value is set to the domain's base directory, where the
                // assemblies lie.
                key.SetValue("Programmverzeichnis", AppDomain.CurrentDomain.BaseDirectory);
                key.Flush();
            }
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\VB and VBA Program Settings\PictureDB\picdb"))
            {
                key.SetValue("TempDir", Path.Combine(Folder, "temp"));
                key.Flush();
            }
            // Every test continues only from an integrated, logged-in session.
            Assert.True(Core.IsMiveniaIntegrated);
            Assert.True(Core.ConnectToDatabase("anna", "geheim"));
        }

        private static string Picture(string name, Color color)
        {
            // Pictures are written into the shared folder under fixed names, so a name reused by a
            // later test overwrites the file.
            var path = Path.Combine(Folder, name);
            using (var bitmap = new Bitmap(40, 30))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        private static Location Place(string name, double latitude, double longitude)
        {
            var location = Location.FromUser(name);
            location.AddPreciseCoordinate(GeoCoordinate.FromDoubles(latitude, longitude));
            return location;
        }

        private static string Statement(Type type, string name)
        {
            // GetRawConstantValue reads a private const string from that type, so the test runs
            // the exact statement that class uses.
            return (string)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
        }

        [Fact]
        public void PersonsSavedToTheDatabaseComeBackThroughThePersonImport()
        {
            InDomain(PersonsSavedToTheDatabaseComeBackThroughThePersonImportIn);
        }

        private static void PersonsSavedToTheDatabaseComeBackThroughThePersonImportIn()
        {
            Connect();
            // The settings service is registered only when the domain lacks one.
            if (!Application.Instanz.HasRootService<ISettings>())
                Application.Instanz.RegisterRootService<ISettings>(new SettingsDto());
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            // The person and location services each need the other, so they are linked after
            // construction: two Configure calls plus the navigation's PersonService.
            var navigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var service = new PersonService(navigation);
            var locations = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), navigation);
            service.Configure(locations);
            locations.Configure(service);
            navigation.PersonService = service;
            var anna = new Person("Ida", "Sommer", Gender.Female) { Note = "Lehrerin", PhotoPathes = new[] { Picture("ida.jpg", Color.SeaGreen) } };
            var karl = new Person("Paul", "Sommer", Gender.Male);
            // a place without a name (typed in the address dialog) and a picture of her confirmation there
            var linz = Location.FromUser(string.Empty);
            linz.City = "Linz";
            locations.AddLocation(linz);
            anna.AddPersonEvent(new GeneralEvent(EventType.Confirmation, new EventTime("1950#5#7"), null, null) { LocationId = linz.Id, PhotoPathes = new[] { Picture("firmung.jpg", Color.Khaki) } });
            var both = new List<IPerson> { anna, karl };
            // Both persons are exported with the list of both as the third argument.
            Assert.True(Core.ExportPersonToDatabase(anna, null, both));
            Assert.True(Core.ExportPersonToDatabase(karl, null, both));
            // AllPersons lists a person as given name and surname joined by a comma.
            Assert.Contains("Ida,Sommer", Core.AllPersons);

            var database = Core.ReadFamilyDatabase();
            var ida = database.Persons.Values.Single(p => p.FirstName == "Ida");
            // The note comes back as the attribute "Notes".
            Assert.Equal("Lehrerin", ida.Attribute("Notes"));
            var report = new DatabaseImportReport();
            // Preview builds the review of one database person without importing it. Issues are
            // collected in the report.
            var review = DatabasePersonImport.Preview(service, database, ida, report);
            Assert.Empty(report.Issues);
            Assert.Equal("Sommer", review.Person.Nachname);
            Assert.Equal(Gender.Female, review.Person.Geschlecht);

            // her portrait comes back, registered with the picture service as the import dialog does it
            var imported = DatabasePersonImport.Import(service, locations, new[] { review }, report: report).Single();
            Assert.Empty(report.Issues);
            var portrait = service.PictureService.LookupImage(imported.PhotoPathes.Single());
            // The comparison is byte for byte: the portrait file must equal the picture that was
            // saved.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "ida.jpg")), File.ReadAllBytes(portrait.FileName));
            // the confirmation comes back at the place under the name shown for it, with its picture
            var confirmation = imported.PersonEvents.Single(e => e.EventType == EventType.Confirmation);
            // With an empty name, the place is shown under its city.
            Assert.Equal("Linz", confirmation.LocationName);
            Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "firmung.jpg")), File.ReadAllBytes(service.PictureService.LookupImage(confirmation.PhotoPathes.Single()).FileName));
        }

        [Fact]
        public void ClearingTheWholeFamilyDatabaseRemovesTheResidences()
        {
            InDomain(ClearingTheWholeFamilyDatabaseRemovesTheResidencesIn);
        }

        private static void ClearingTheWholeFamilyDatabaseRemovesTheResidencesIn()
        {
            Connect();
            var graz = Place("Graz", 47.07, 15.44);
            // The static hook resolves every address id to this place. A static set here lasts
            // only in this test's domain.
            PersonAddress.GetLocation = id => graz;
            var eva = new Person("Eva", "Winter", Gender.Female);
            eva.AddressLocations.Add(new PersonAddress(graz.Id, null));
            Assert.True(Core.ExportPersonToDatabase(eva, null, new List<IPerson> { eva }));
            Assert.NotEmpty(Core.ReadFamilyDatabase().Persons.Values.Single(p => p.FirstName == "Eva").Residences);
            // After clearing, the same person is still read back (Single still finds it), but
            // without residences.
            Core.ClearFamilyDatabase();
            Assert.Empty(Core.ReadFamilyDatabase().Persons.Values.Single(p => p.FirstName == "Eva").Residences);
        }

        [Fact]
        public void LocationsSavedToTheDatabaseComeBackWithTheirCoordinates()
        {
            InDomain(LocationsSavedToTheDatabaseComeBackWithTheirCoordinatesIn);
        }

        private static void LocationsSavedToTheDatabaseComeBackWithTheirCoordinatesIn()
        {
            Connect();
            Assert.True(Core.ExportLocationToDatabase(Place("Werder", 52.378, 12.934), new List<Location>()));
            var tree = new TreeView();
            // ReadLocationTree fills the tree passed by ref. Exported places appear under the
            // ":dallaNor" node below the first root.
            Core.ReadLocationTree(ref tree);
            Assert.Contains(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == ":dallaNor" && n.Nodes.Cast<TreeNode>().Any(c => c.Text == "Werder"));
            // A new location of the same name takes its coordinates from the database. They are
            // compared to six decimal places.
            var imported = Location.FromUser("Werder");
            Core.ImportLocationCoordinates(imported);
            Assert.Equal(52.378, imported.PreciseCoordinate.Latitude, 6);
            Assert.Equal(12.934, imported.PreciseCoordinate.Longitude, 6);
        }

        [Fact]
        public void OrteImportierenAddsAnUnnamedPlaceAsOnePlaceUnderItsAddressName()
        {
            InDomain(OrteImportierenAddsAnUnnamedPlaceAsOnePlaceUnderItsAddressNameIn);
        }

        private static void OrteImportierenAddsAnUnnamedPlaceAsOnePlaceUnderItsAddressNameIn()
        {
            Connect();
            GuiTestEnvironment.Ensure();
            // The dialogs report through this message service.
            DialogBase.MessageService = new MessageService(new ToolStripStatusLabel(), null, false);
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            var navigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var locations = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), navigation);
            // a place without a name, saved under its address "Marktplatz 3, 93047 Regensburg"
            var place = Location.FromUser(string.Empty);
            place.StreetHnr = "Marktplatz 3";
            place.PostCode = "93047";
            place.City = "Regensburg";
            Assert.True(Core.ExportLocationToDatabase(place, new List<Location>()));

            // The dialog's constructor is not public, so it is taken by reflection with its
            // (ILocationService, ListDialog) signature.
            var create = typeof(DlgImportLocations).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ILocationService), typeof(ListDialog) }, null);
            using (var dialog = (Form)create.Invoke(new object[] { locations, new ListDialog() }))
            {
                // Showing the form builds its controls, including the tree filled from the
                // database.
                dialog.Show();
                // the place chosen in the database's tree and put into the list by its menu's Import, then the import runs
                var tree = (TreeView)typeof(DlgImportLocations).GetField("treeLocations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                // The node is found by the name the place got from its address.
                tree.SelectedNode = DlgImportLocations.GetNodes(tree.Nodes[0]).Single(n => n.Text == place.Name);
                // The menu handler runs with a null sender and empty args, then the import method
                // runs.
                typeof(DlgImportLocations).GetMethod("ImportItemMenuClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                typeof(DlgImportLocations).GetMethod("ImportLocationsIntoDatabase", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
            }
            // Of all locations naming the street or the city, there must be exactly one, named as
            // the place: no duplicate under a second name.
            Assert.Equal(new[] { place.Name }, locations.AllLocations.Select(l => l.CustomName).Where(n => n.Contains("Marktplatz") || n.Contains("Regensburg")));
        }

        [Fact]
        public void APictureStoredForAnEventIsFoundByTheLookupOfItsYear()
        {
            InDomain(APictureStoredForAnEventIsFoundByTheLookupOfItsYearIn);
        }

        private static void APictureStoredForAnEventIsFoundByTheLookupOfItsYearIn()
        {
            Connect();
            var person = new Person("Emma", "Winter", Gender.Female);
            var birth = new GeneralEvent(EventType.Birth, new EventTime("1931#5#2"), null, null) { PhotoPathes = new[] { Picture("taufe.jpg", Color.SteelBlue) } };
            person.AddPersonEvent(birth);
            Assert.True(Core.ExportPersonToDatabase(person, null, new List<IPerson> { person }));

            // The private query of LookupEvent is run with the year of the exported birth, 1931.
            // count receives the number of hits.
            Assert.True(Core.ExecuteQuery(out uint count, Statement(typeof(LookupEvent), "QUERY_HAS_RESULTS_07"), "1931"));
            Assert.Equal(1U, count);
            string file = "", thumbnail = "";
            // RetrieveQueryResult fills the stored file name and thumbnail of hit 0 by ref. With
            // one hit, index 1 fails.
            Assert.True(Core.RetrieveQueryResult(0, ref file, ref thumbnail));
            // GetImagePath turns the stored name into a path whose file must equal the saved
            // picture.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "taufe.jpg")), File.ReadAllBytes(Core.GetImagePath(file)));
            Assert.True(File.Exists(thumbnail));
            Assert.False(Core.RetrieveQueryResult(1, ref file, ref thumbnail));
        }

        [Fact]
        public void TheRadiusSearchFindsThePictureOfAPlaceNearAnother()
        {
            InDomain(TheRadiusSearchFindsThePictureOfAPlaceNearAnotherIn);
        }

        private static void TheRadiusSearchFindsThePictureOfAPlaceNearAnotherIn()
        {
            Connect();
            var potsdam = Place("Potsdam", 52.3906, 13.0645);
            potsdam.PhotoPathes = new[] { Picture("schloss.jpg", Color.Gold) };
            Assert.True(Core.ExportLocationToDatabase(potsdam, new List<Location>()));
            Assert.True(Core.ExportLocationToDatabase(Place("Hamburg", 53.55, 9.99), new List<Location>()));
            var search = Statement(typeof(DlgRadiusSearch), "_RADIUSSEARCH_NOFILTER");

            // The point 52.52, 13.405 with radius "0.5" takes in Potsdam, which lies about 0.13
            // away in latitude and 0.34 in longitude. Hamburg, at 53.55, 9.99, lies outside it, so
            // count is 1.
            var near = Core.RadiusImageSearch(false, out uint count, search, "52.52", "13.405", "0.5").ToList();
            Assert.Equal(1U, count);
            Assert.Equal(new[] { "Potsdam" }, near.Single().LocationNames);
            // A search around 48.1, 11.6 reaches neither place, so count is 0.
            Core.RadiusImageSearch(true, out count, search, "48.1", "11.6", "0.5");
            Assert.Equal(0U, count);
        }

        [Fact]
        public void TheLocationLookupWithoutDateCountsOnlyThePicturesWithoutPersonsAsSuch()
        {
            InDomain(TheLocationLookupWithoutDateCountsOnlyThePicturesWithoutPersonsAsSuchIn);
        }

        private static void TheLocationLookupWithoutDateCountsOnlyThePicturesWithoutPersonsAsSuchIn()
        {
            Connect();
            if (!Application.Instanz.HasRootService<ISettings>())
                Application.Instanz.RegisterRootService<ISettings>(new SettingsDto());
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            var navigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var locations = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), navigation);
            var service = new PersonService(navigation);
            service.Configure(locations);
            locations.Configure(service);
            navigation.PersonService = service;
            // a picture of the place alone and one of a person's birth there
            var bamberg = Place("Bamberg", 49.89, 10.89);
            bamberg.PhotoPathes = new[] { Picture("dom.jpg", Color.Tan) };
            locations.AddLocation(bamberg);
            Assert.True(Core.ExportLocationToDatabase(bamberg, new List<Location>()));
            var otto = new Person("Otto", "Herbst", Gender.Male);
            otto.AddPersonEvent(new GeneralEvent(EventType.Birth, new EventTime("1940#3#4"), null, null) { LocationId = bamberg.Id, PhotoPathes = new[] { Picture("geburt.jpg", Color.Plum) } });
            Assert.True(Core.ExportPersonToDatabase(otto, null, new List<IPerson> { otto }));

            // the search options dialog with its date restriction off
            var counts = new object[] { false, "Bamberg", string.Empty, 0, 0, 0, 0U, 0U, 0U, 0U };
            typeof(LookupLocation).GetMethod("UpdateCountsDelegate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new LookupLocation(bamberg, null), counts);
            // all pictures of the place, then those that show no person
            Assert.Equal(2U, counts[7]);
            // Only the place's own picture shows no person.
            Assert.Equal(1U, counts[8]);
        }

        [Fact]
        public void AWrongPasswordGivesNoConnection()
        {
            InDomain(AWrongPasswordGivesNoConnectionIn);
        }

        private static void AWrongPasswordGivesNoConnectionIn()
        {
            Connect();
            // A failed second login leaves no usable connection: the query run after it fails as
            // well.
            Assert.False(Core.ConnectToDatabase("anna", "falsch"));
            Assert.False(Core.ExecuteQuery(out uint count, "SELECT BildID FROM bild WHERE BildID >= 1"));
        }
    }
}
