/*
 * Drives the family services through real scenarios. It imports a GEDCOM family and exports it
 * back, imports a vCard, writes the person data store to XML and reads it back, and checks the
 * navigation tree, the duplicate check, date parsing, the rules-list grid of the running program,
 * geocoding undo and the parent-age rule. Each instance gets its own temporary folder and points
 * FileNames.SaveAsFileName into it, since importing saves a family file; Dispose resets that name
 * and deletes the folder. StartenMitEinstellungen is used because the services and dialogs read
 * ISettings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.files;
using com.mivenia.family.service;
using com.mivenia.family.service.gedcom;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.family.service.vCard;
using com.mivenia.family.service.validation;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service;
using com.mivenia.gedcom;
using com.mivenia.tests.app;
using com.mivenia.tests.businessobjects;
using Xunit;
using Application = com.mivenia.framework.common.Application;
using Converter = com.mivenia.framework.common.Converter;

namespace com.mivenia.tests.family
{
    /// <summary>
    /// The family services as the program wires them: person and location service with their
    /// navigation trees, the GEDCOM and vCard import, the family file store.
    /// </summary>
    [Collection("Familie")]
    public class FamilyServicesTests : IDisposable
    {
        /// <summary>
        /// Two spouses with birth, death, burial and marriage, and two children, all joined through
        /// family F1. AssertFamily checks each of these fields after every import.
        /// </summary>
        private const string Familie =
            "0 HEAD\n1 CHAR UTF-8\n1 GEDC\n2 VERS 5.5\n" +
            "0 @I1@ INDI\n1 NAME Karl /Huber/\n1 SEX M\n1 BIRT\n2 DATE 12 MAR 1890\n2 PLAC Wien\n1 DEAT\n2 DATE 1960\n2 PLAC Graz\n1 BURI\n2 PLAC Graz\n1 FAMS @F1@\n" +
            "0 @I2@ INDI\n1 NAME Maria /Huber/\n1 SEX F\n1 BIRT\n2 DATE 1895\n2 PLAC Linz\n1 DEAT\n2 DATE FEB 1970\n2 PLAC Wien\n1 FAMS @F1@\n" +
            "0 @I3@ INDI\n1 NAME Anna /Huber/\n1 SEX F\n1 BIRT\n2 DATE 1920\n2 PLAC Wien\n1 FAMC @F1@\n" +
            "0 @I4@ INDI\n1 NAME Josef /Huber/\n1 SEX M\n1 BIRT\n2 DATE 1922\n2 PLAC Wien\n1 FAMC @F1@\n" +
            "0 @F1@ FAM\n1 HUSB @I1@\n1 WIFE @I2@\n1 CHIL @I3@\n1 CHIL @I4@\n1 MARR\n2 DATE 1919\n2 PLAC Wien\n" +
            "0 TRLR\n";

        /// <summary>
        /// A fresh folder per test instance keeps one test's files away from another's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "familytests-" + Guid.NewGuid().ToString("N"));
        private LocationService locationService;
        private TreeView personTree;

        public FamilyServicesTests()
        {
            Familienanwendung.StartenMitEinstellungen();
            Directory.CreateDirectory(folder);
            // the import saves the family file; it goes into the test's folder
            FileNames.SaveAsFileName = Path.Combine(folder, "familie.pfy");
        }

        public void Dispose()
        {
            // The name is reset before the folder goes, so nothing later saves into a deleted
            // folder.
            FileNames.SaveAsFileName = null;
            Directory.Delete(folder, true);
        }

        /// <summary>A person and a location service that know each other, as the application registers them.</summary>
        private PersonService NewPersonService()
        {
            // The two services each need the other. Both are built first and then joined through
            // Configure, and the person navigation gets its PersonService last.
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            // The person tree is kept in a field because NodePaths and NodeText walk it after the
            // service is built.
            personTree = new TreeView();
            var personNavigation = new PersonNavigation(new PersonTreeView(personTree), resources);
            var personService = new PersonService(personNavigation);
            // The location service gets its own navigation tree as well as the person navigation.
            locationService = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), personNavigation);
            personService.Configure(locationService);
            locationService.Configure(personService);
            personNavigation.PersonService = personService;
            return personService;
        }

        /// <summary>
        /// Every call builds a new service. The re-import in the export test therefore starts from
        /// empty lists.
        /// </summary>
        private PersonService Imported(string fileName)
        {
            var service = NewPersonService();
            var document = new GedcomDocument();
            document.Load(fileName);
            service.ParseGedcomDocument(document, null);
            return service;
        }

        private static IPerson Named(PersonService service, string firstName)
        {
            // Single throws on no match or on two matches. A person lost or doubled by the import
            // fails here.
            return service.PersonList.Single(p => p.Rufname == firstName);
        }

        private static void AssertEvent(IPersonEvent personEvent, int year, string place)
        {
            Assert.Equal(year, personEvent.YearOfDate());
            Assert.Equal(place, personEvent.LocationName);
        }

        /// <summary>
        /// This runs on both the first import and the re-import of the export, so the export must
        /// keep every field checked here.
        /// </summary>
        private static void AssertFamily(PersonService service)
        {
            Assert.Equal(4, service.PersonList.Count());
            IPerson karl = Named(service, "Karl"), maria = Named(service, "Maria");
            Assert.Equal("Huber", karl.Nachname);
            Assert.Equal(Gender.Male, karl.Geschlecht);
            Assert.Equal(Gender.Female, maria.Geschlecht);
            AssertEvent(karl.Birth, 1890, "Wien");
            AssertEvent(karl.Death, 1960, "Graz");
            Assert.Equal("Graz", karl.PersonEvents.Single(e => e.EventType == EventType.Burial).LocationName);
            AssertEvent(maria.Birth, 1895, "Linz");
            AssertEvent(maria.Death, 1970, "Wien");
            // full and month-year dates as GEDCOM writes them
            Assert.Equal(new DateTime(1890, 3, 12), karl.Birth.EventTime.YearMonthDay);
            // "FEB 1970" carries no day, so YearMonth gives the first of February.
            Assert.Equal(new DateTime(1970, 2, 1), maria.Death.EventTime.YearMonth);
            // The partner link comes from the HUSB and WIFE lines of the family record, since the
            // persons themselves only name F1.
            Assert.Equal(maria, karl.Partner.Single().Relative);
            AssertEvent(karl.PersonEvents.OfType<Marriage>().Single(), 1919, "Wien");
            foreach (var child in new[] { Named(service, "Anna"), Named(service, "Josef") })
            {
                // Same, not Equal: the children must point at the very person objects the service
                // lists.
                Assert.Same(karl, child.BiologicalFather);
                Assert.Same(maria, child.BiologicalMother);
            }
            AssertEvent(Named(service, "Josef").Birth, 1922, "Wien");
        }

        [Fact]
        public void GedcomFamilyIsImportedAndExportedBack()
        {
            var fileName = Path.Combine(folder, "familie.ged");
            File.WriteAllText(fileName, Familie);
            var service = Imported(fileName);
            AssertFamily(service);

            var exported = Path.Combine(folder, "export.ged");
            service.ExportToGedcom(exported);
            // A second save name gives the re-import its own family file next to the first one.
            FileNames.SaveAsFileName = Path.Combine(folder, "zurueck.pfy");
            AssertFamily(Imported(exported));
        }

        [Fact]
        public void VCardGivesPersonWithAddressPhoneAndEmail()
        {
            var fileName = Path.Combine(folder, "karl.vcf");
            // UTF8Encoding(false) writes no byte order mark, so the file starts with BEGIN:VCARD.
            // The ß and umlaut in the address must still come through.
            File.WriteAllText(fileName, "BEGIN:VCARD\r\nVERSION:3.0\r\nN:Huber;Karl;;;\r\nFN:Karl Huber\r\nX-GENDER:M\r\n" +
                "ADR;TYPE=HOME:;;Hauptstraße 1;Wien;;1010;Österreich\r\nTEL;TYPE=CELL:+43 660 1234567\r\n" +
                "EMAIL;TYPE=INTERNET:karl.huber@example.org\r\nEND:VCARD\r\n", new UTF8Encoding(false));
            var service = NewPersonService();

            new BusinessCardImport(service, locationService).Import(fileName);

            var karl = service.GetPerson("Karl", "Huber");
            Assert.Equal(Gender.Male, karl.Geschlecht);
            // The person holds only a location id; the address itself is looked up in the location
            // service.
            var address = locationService.GetLocation(karl.AddressLocations.Single().LocationId);
            // The ADR parts end up as street, postcode, city and country.
            Assert.Equal(new[] { "Hauptstraße 1", "1010", "Wien", "Österreich" }, new[] { address.StreetHnr, address.PostCode, address.City, address.Country });
            var phone = karl.ContactData.OfType<PhoneNumber>().Single();
            Assert.Equal("+43 660 1234567", phone.Display);
            // TYPE=CELL must become MobilePhone.
            Assert.Equal(TypeOfContact.MobilePhone, phone.Type);
            Assert.Equal("karl.huber@example.org", karl.ContactData.OfType<EmailAddress>().Single().Display);
        }

        [Fact]
        public void FamilySavedInDataStoreIsReadBackEqual()
        {
            var service = Imported(WriteFamily());
            var stream = new MemoryStream();
            // The store is written with no virtual persons.
            new XmlSerializer().Write(stream, new PersonServiceDataStore(locationService, service.PersonList, new VirtualPerson[0]));

            var read = new PersonServiceDataStore();
            // Read reports success and fills the empty store passed to it.
            Assert.True(new XmlSerializer().Read(new MemoryStream(stream.ToArray()), read));

            var persons = service.PersonList.ToList();
            // Ids are compared in order, so the persons must come back in the order they were
            // written.
            Assert.Equal(persons.Select(p => p.Id), read.Personen.Select(p => p.Id));
            foreach (var pair in persons.Zip(read.Personen, (a, b) => new { a, b }))
            {
                // IsEqualTo hands back a description of the first difference, and it becomes the
                // failure message.
                Assert.True(((Person)pair.a).IsEqualTo(pair.b, out var difference), difference);
            }
            // Locations are compared as sorted ids, so their order does not matter.
            Assert.Equal(locationService.AllLocations.Select(l => l.Id).OrderBy(i => i), read.Locations.Select(l => l.Id).OrderBy(i => i));
            var anna = read.Personen.Single(p => p.Rufname == "Anna");
            // The father link must come back as a link to the read Karl, not merely an id.
            Assert.Equal("Karl", anna.BiologicalFather.Rufname);
        }

        private string WriteFamily()
        {
            var fileName = Path.Combine(folder, "familie.ged");
            File.WriteAllText(fileName, Familie);
            return fileName;
        }

        /// <summary>The paths of section and group nodes above every node of the person.</summary>
        private List<string> NodePaths(IPerson person)
        {
            // Each person node adds the texts of its ancestors, joined by "/". A person under a
            // top-level section gives "/" plus that section's text. A person node at the root
            // gives an empty string.
            var paths = new List<string>();
            void Walk(TreeNodeCollection nodes, string path)
            {
                foreach (TreeNode node in nodes)
                {
                    if (node.Tag is PersonNodeInfo info && info.Person == person)
                        paths.Add(path);
                    // The walk also goes below person nodes, so a person nested under another's
                    // node is found too.
                    Walk(node.Nodes, path + "/" + node.Text);
                }
            }
            Walk(personTree.Nodes, string.Empty);
            return paths;
        }

        [Fact]
        public void NavigationPutsPersonsUnderNameFamilyAndBirthday()
        {
            var service = NewPersonService();
            // Persons are created through the service so its navigation places them in the tree.
            var karl = service.CreatePerson("Karl", "Huber", Gender.Male);
            var maria = service.CreatePerson("Maria", "Huber", Gender.Female);
            var anna = service.CreatePerson("Anna", "Huber", Gender.Female);
            // A full date is set so the birthday section can reach day level. The path is expected
            // to end in "/12".
            PersonDto.SetBirth(anna, new EventTime(new DateTime(1920, 5, 12)));
            anna.AddRelative(karl, Eltern.Objekt);
            anna.AddRelative(maria, Eltern.Objekt);

            var paths = NodePaths(anna);
            Assert.Contains("/" + NodeText(PersonTreeSection.Names), paths);
            // A family group is named by the father's name, " ~ ", and the mother's name. Anna is
            // filed under her parents' group.
            Assert.Contains("/" + NodeText(PersonTreeSection.Families) + "/" + karl.Name + " ~ " + maria.Name, paths);
            Assert.Contains(paths, p => p.StartsWith("/" + NodeText(PersonTreeSection.Birthdays) + "/") && p.EndsWith("/12"));
            // Karl has no parents, so he must not appear under any family.
            Assert.DoesNotContain(NodePaths(karl), p => p.StartsWith("/" + NodeText(PersonTreeSection.Families)));
        }

        [Fact]
        public void NavigationKeepsTwoPersonsOfTheSameNameApart()
        {
            var fileName = Path.Combine(folder, "gleich.ged");
            // Two records with the same name and nothing else. Both must be imported and both must
            // show under Names.
            File.WriteAllText(fileName, "0 HEAD\n1 CHAR UTF-8\n1 GEDC\n2 VERS 5.5\n" +
                "0 @I1@ INDI\n1 NAME Karl /Huber/\n1 SEX M\n0 @I2@ INDI\n1 NAME Karl /Huber/\n1 SEX M\n0 TRLR\n");
            var service = Imported(fileName);

            Assert.Equal(2, service.PersonList.Count());
            Assert.All(service.PersonList, p => Assert.Contains("/" + NodeText(PersonTreeSection.Names), NodePaths(p)));
        }

        private string NodeText(PersonTreeSection section)
        {
            // The section's node is found by its key, the enum converted to string. Its displayed
            // text is returned, and the expected paths use that text.
            return personTree.Nodes[Converter.ConvertToString<PersonTreeSection>(section)].Text;
        }

        [Fact]
        public void DuplicatePersonFindsSameNameOnly()
        {
            var service = NewPersonService();
            // A MessageService on a standalone status label is set before any duplicate check
            // runs.
            service.MessageService = new MessageService(new ToolStripStatusLabel(), null, false);
            service.CreatePerson("Karl", "Huber", Gender.Male);

            // The same first and last name as the listed Karl fails and gives a message. A
            // different first name passes.
            Assert.False(new DuplicatePerson(new Person("Karl", "Huber", Gender.Male), service).Validate(out var message));
            Assert.NotEmpty(message);
            Assert.True(new DuplicatePerson(new Person("Josef", "Huber", Gender.Male), service).Validate(out message));
        }

        [Fact]
        public void DuplicatePersonFindsAListedPersonRenamedToAnothersName()
        {
            var service = NewPersonService();
            service.MessageService = new MessageService(new ToolStripStatusLabel(), null, false);
            service.CreatePerson("Karl", "Huber", Gender.Male);
            var josef = service.CreatePerson("Josef", "Huber", Gender.Male);

            // josef is himself in the list and still passes, so his own entry is not counted. Once
            // renamed to Karl, he matches the other Karl and fails.
            Assert.True(new DuplicatePerson(josef, service).Validate(out var message));
            josef.Rufname = "Karl";
            Assert.False(new DuplicatePerson(josef, service).Validate(out message));
        }

        [Fact]
        public void DatePatternParsesDayMonthYearMonthYearAndYear()
        {
            var culture = CultureInfo.CurrentCulture;
            // The forms below are written in German order. The current culture is set to de-DE for
            // them and restored in finally.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True("12.05.1890".TryParseDate(out var day));
                Assert.Equal(new DateTime(1890, 5, 12), day.YearMonthDay);
                Assert.True("05.1890".TryParseDate(out var month));
                // A month-and-year input has no YearMonthDay, and its YearMonth is the first of
                // that month. A year alone has no YearMonth but keeps Year.
                Assert.Null(month.YearMonthDay);
                Assert.Equal(new DateTime(1890, 5, 1), month.YearMonth);
                Assert.True("1890".TryParseDate(out var year));
                Assert.Null(year.YearMonth);
                Assert.Equal(1890, year.Year?.Year);
                // The person page's DateControl refuses a day its month lacks through DateInformation.TryParse.
                Assert.False(com.mivenia.framework.common.dates.DateInformation.TryParse("31.02.1890", out _));
                // 1900 is divisible by 100 but not by 400, so it has no 29 February; 1904 does.
                Assert.False(com.mivenia.framework.common.dates.DateInformation.TryParse("29.02.1900", out _));
                Assert.True(com.mivenia.framework.common.dates.DateInformation.TryParse("29.02.1904", out var leap));
                Assert.Equal(new DateTime(1904, 2, 29), leap.PreciseDate);
                // A date with four dot-separated parts is refused.
                Assert.False(com.mivenia.framework.common.dates.DateInformation.TryParse("14.05.18.95", out _));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SeverityChosenInTheRulesListsComboReachesTheRule()
        {
            ProgramHost.KeepingUserSettings(() => ProgramHost.Run(program =>
            {
                program.Start();
                program.Switch(DallaNorApplication.DialogConstants.Rules);
                // ChooseSeverity runs through OnProgramThread, as WinForms controls must be used
                // on the thread that created them.
                string[] severity = program.OnProgramThread(ChooseSeverity, "Fehler");
                Assert.True(program.Close());
                // Expected in order: the portrait rule is Information before and Error after
                // picking "Fehler", and the step to another cell was taken. The undated-event
                // rule's list shows "Warnung", and that rule is still Warning after being left
                // without a pick.
                Assert.Equal(new[] { Severity.Information.ToString(), Severity.Error.ToString(), "True", "Warnung", Severity.Warning.ToString() }, severity);
            }));
        }

        /// <summary>
        /// Clicks the severity cell of the portrait rule's row, picks the caption in its list as Mono's list does and
        /// steps to another row's limit; returns the rule's severity before and after and whether the step was taken; then
        /// opens the list of the undated-event rule's row (a Warnung) and leaves it without a pick, and returns what the
        /// list showed and that rule's severity.
        /// </summary>
        private static string[] ChooseSeverity(Hauptdialog main, string caption)
        {
            // The rules dialog is expected to hold exactly one grid.
            DataGridView grid = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).OfType<DataGridView>().Single();
            IRule<IPerson> portrait = Application.Instanz.GetRootService<IRulesEngine<IPerson>>().Rule(Rules.PersonWithoutImage);
            string before = portrait.Severity.ToString();
            // The row is found through its bound DTO's rule, not by position.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((IRuleDto<IPerson>)r.DataBoundItem).EncapsulatedRule == portrait);
            grid.CurrentCell = row.Cells["CbcSeverity"];
            // OnCellClick is protected, so it is raised by reflection. This makes the grid's
            // EditingControl the severity ComboBox that the next line casts to.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, row.Index) });
            var list = (ComboBox)grid.EditingControl;
            // FindStringExact gives the caption's index, or -1 if the list lacks it.
            list.SelectedIndex = list.FindStringExact(caption);
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so it is
            // raised by reflection, as a user's pick would raise it.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
            DataGridViewCell limit = grid.Rows[0].Cells["DikColumn"];
            grid.CurrentCell = limit;
            // "True" only if the grid let the current cell move to the limit cell, that is, it did
            // not refuse to leave the edited row.
            string stepped = (grid.CurrentCell == limit).ToString();
            IRule<IPerson> undated = Application.Instanz.GetRootService<IRulesEngine<IPerson>>().Rule(Rules.EventWithoutDate);
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((IRuleDto<IPerson>)r.DataBoundItem).EncapsulatedRule == undated).Cells["CbcSeverity"];
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex) });
            // The list's text is read while it is open and before anything is picked.
            string shown = grid.EditingControl.Text;
            // Leaving without a pick must keep the undated rule at Warning.
            grid.CurrentCell = limit;
            return new[] { before, portrait.Severity.ToString(), stepped, shown, undated.Severity.ToString() };
        }

        [Fact]
        public void GeocodingChangedAfterASaveStaysChangedAndIsUndoneToTheSavedPlace()
        {
            var box = new TextBox();
            // The state works on the box's text, and Undo is checked by reading the box.
            var state = new GeocodingChangeState(box);
            Location wien = Location.FromGeocoder("Wien"), linz = Location.FromGeocoder("Linz");
            wien.AddPreciseCoordinate(GeoCoordinate.FromStrings("48.2", "16.37"));
            linz.AddPreciseCoordinate(GeoCoordinate.FromStrings("48.3", "14.29"));
            // Wien is the saved place, set before Begin. Linz is then geocoded twice after Begin.
            state.InitializeLocation(wien);
            state.Begin();
            state.GeocodeLocation(linz);
            state.GeocodeLocation(linz);
            Assert.False(state.IsEnabled);
            // Undo must return the box to the saved Wien, not to the first Linz.
            state.Undo();
            Assert.Equal(wien.GeocodedString(), box.Text);
        }

        [Fact]
        public void ParentTooYoungIsReportedAlsoWhenTheChildIsATooYoungParentItself()
        {
            var service = NewPersonService();
            // the child is checked before its father
            var karl = service.CreatePerson("Karl", "Egger", Gender.Male);
            var josef = service.CreatePerson("Josef", "Egger", Gender.Male);
            var franz = service.CreatePerson("Franz", "Egger", Gender.Male);
            // Karl is born 30 years after Josef, and Franz 25 years after Karl. With the limit set
            // to 40, both fathers are too young.
            PersonDto.SetBirth(josef, new EventTime(new DateTime(1920, 1, 1)));
            PersonDto.SetBirth(karl, new EventTime(new DateTime(1950, 1, 1)));
            PersonDto.SetBirth(franz, new EventTime(new DateTime(1975, 1, 1)));
            karl.AddRelative(josef, Eltern.Objekt);
            franz.AddRelative(karl, Eltern.Objekt);
            IRule<IPerson> parents = Application.Instanz.GetRootService<IRulesEngine<IPerson>>().Rule(Rules.MinimumAgeParentship);
            // The previous limit is kept and put back in finally, so the shared rule does not keep
            // the limit of 40.
            int? limit = parents.GetIntLimit();
            parents.SetIntLimit(40);
            try
            {
                service.ValidatePersons(false);
                var states = Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>().States;
                // The states name the parents. Sorted by first name, that is Josef then Karl, and
                // each must appear exactly once.
                Assert.Equal(new[] { josef, karl }, states.Where(s => s.Rulename == Rules.MinimumAgeParentship).Select(s => s.Object).OrderBy(p => p.Rufname));
            }
            finally
            {
                parents.SetIntLimit(limit.Value);
            }
        }
    }
}
