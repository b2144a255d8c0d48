/*
 * Tests dialog logic without showing any dialog. It covers the age sort of both person lists
 * through SortableBindingList, undo and redo of a changed move-in date through
 * AddressesChangeState, and the family-tree graphic adding ancestors and grouping nodes. The
 * graphic dialog's private fields are read and set by reflection. Its person service comes from
 * NewPersonService, whose navigation and service hold references to each other.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.grafic;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service;
using com.mivenia.family.service.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.grid;
using com.mivenia.tests.businessobjects;
using Lassalle.Flow;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.person2
{
    /// <summary>
    /// The person list's sort, the addresses' undo and the family-tree graphic, run through the dialogs' own code.
    /// </summary>
    [Collection("Familie")]
    public class Person2Tests
    {
        public Person2Tests()
        {
            Familienanwendung.StartenMitEinstellungen();
        }

        private static Person Geboren(string vorname, string nachname, Gender geschlecht, string jahr)
        {
            var person = new Person(vorname, nachname, geschlecht);
            // Gives a person whose only event is a birth in the given year, so the age follows
            // from that year alone.
            person.AddPersonEvent(new GeneralEvent(EventType.Birth, new EventTime(jahr), null));
            return person;
        }

        private static PersonService NewPersonService()
        {
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            var navigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var service = new PersonService(navigation);
            // The navigation is passed to the service's constructor, and the service is then set
            // back on the navigation, because each needs the other.
            navigation.PersonService = service;
            return service;
        }

        private static T Field<T>(object dialog, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, and
            // the call then throws.
            return (T)dialog.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        }

        private static void SetField(object dialog, string name, object value)
        {
            dialog.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, value);
        }

        [Fact]
        public void PersonListSortsTheAgeColumnAscending()
        {
            // Runs the dialog's static constructor before the sort, so whatever it sets up is in
            // place when ApplySort runs.
            RuntimeHelpers.RunClassConstructor(typeof(DlgPersonList).TypeHandle);
            var list = new SortableBindingList<IPersonDto>();
            foreach (var jahr in new[] { "1950", "1990", "1970" })
            {
                list.Add(new PersonDto(Geboren("Eva", "Alt", Gender.Female, jahr)));
            }

            ((IBindingList)list).ApplySort(TypeDescriptor.GetProperties(typeof(IPersonDto))["Alter"], ListSortDirection.Ascending);

            var alter = list.Select(dto => dto.Alter.Value).ToList();
            // Birth years 1950, 1990 and 1970 must come out as the ages of the 1990, 1970 and 1950
            // births; the list is compared with its own ordered copy.
            Assert.Equal(alter.OrderBy(a => a), alter);
        }

        [Fact]
        public void SimplePersonListSortsTheAgeColumnAscendingWithAnUnknownAge()
        {
            RuntimeHelpers.RunClassConstructor(typeof(DlgSimplePersonList).TypeHandle);
            var list = new SortableBindingList<PersonReview>();
            // A null year gives a person without a birth event, so the sort must place an unknown
            // age where OrderBy places it among the known ages.
            foreach (var jahr in new[] { "1950", null, "1990", "1970" })
            {
                list.Add(new PersonReview(jahr == null ? new Person("Eva", "Alt", Gender.Female) : Geboren("Eva", "Alt", Gender.Female, jahr)));
            }

            ((IBindingList)list).ApplySort(TypeDescriptor.GetProperties(typeof(PersonReview))["Alter"], ListSortDirection.Ascending);

            var alter = list.Select(review => review.Person.Age).ToList();
            Assert.Equal(alter.OrderBy(a => a), alter);
        }

        [Fact]
        public void AddressesUndoAndRedoAChangedMoveInDateInPlace()
        {
            var person = Geboren("Karl", "Huber", Gender.Male, "1890");
            Guid first = Guid.NewGuid();
            person.AddAddressLocation(first, "1920");
            person.AddAddressLocation(Guid.NewGuid(), "1930");
            var state = new AddressesChangeState();
            // The state is recorded before the change with true and after it with false, the two
            // snapshots that Undo and Redo switch between.
            state.SetAddresses(true, person);
            person.PrimaryAddress.DateMovedIn = "1925";
            state.SetAddresses(false, person);

            state.Undo();
            // The dates are read between Undo and Redo: "1920 1930" after Undo, then "1925 1930"
            // after Redo.
            string undone = string.Join(" ", person.AddressLocations.Select(address => address.DateMovedIn));
            state.Redo();

            Assert.Equal("1920 1930", undone);
            Assert.Equal("1925 1930", string.Join(" ", person.AddressLocations.Select(address => address.DateMovedIn)));
            // After Redo the primary address still refers to the first location, so the date was
            // changed in place and the addresses were not reordered or replaced.
            Assert.Equal(first, person.PrimaryAddress.LocationId);
        }

        private static DlgGrafik NewGraphic()
        {
            var graphic = new DlgGrafik();
            // The graphic dialog gets its person service through its private personService field.
            SetField(graphic, "personService", NewPersonService());
            return graphic;
        }

        [Fact]
        public void GraphicAddsAllAncestorsOfAPersonAndLinksThem()
        {
            var opa = Geboren("Otto", "Alt", Gender.Male, "1900");
            var oma = Geboren("Olga", "Alt", Gender.Female, "1902");
            var vater = Geboren("Hans", "Alt", Gender.Male, "1930");
            var mutter = Geboren("Erna", "Neu", Gender.Female, "1932");
            var sohn = Geboren("Karl", "Alt", Gender.Male, "1960");
            // Two grandparents, two parents and the son make five persons; the four parent
            // relations make four links.
            vater.AddRelative(opa, Eltern.Objekt);
            vater.AddRelative(oma, Eltern.Objekt);
            sohn.AddRelative(vater, Eltern.Objekt);
            sohn.AddRelative(mutter, Eltern.Objekt);

            using (var graphic = NewGraphic())
            {
                IDiagramService diagram = graphic;
                diagram.ShowPerson(sohn);
                diagram.ShowAncestorsOfLastAddedPerson();

                Assert.Equal(5, diagram.NumberShownPersons);
                // Links are counted among the items of the private mFlow diagram.
                Assert.Equal(4, Field<AddFlow>(graphic, "mFlow").Items.OfType<Link>().Count());
            }
        }

        [Fact]
        public void GraphicUngroupsWhatItGrouped()
        {
            using (var graphic = NewGraphic())
            {
                graphic.ShowPerson(Geboren("Karl", "Huber", Gender.Male, "1890"));
                graphic.ShowPerson(Geboren("Ida", "Meier", Gender.Female, "1900"));
                var flow = Field<AddFlow>(graphic, "mFlow");
                // Selects both person nodes so the group handler groups them.
                foreach (Node node in flow.Nodes)
                {
                    node.Selected = true;
                }

                graphic.grafikObjectsGroupHandler(null, EventArgs.Empty);
                // Grouping adds one node for the group, making three. Ungrouping removes it again,
                // and each of the two remaining nodes must have Logical set.
                Assert.Equal(3, flow.Nodes.Count);
                graphic.grafikObjectsUngroupHandler(null, EventArgs.Empty);

                Assert.Equal(2, flow.Nodes.Count);
                Assert.All(flow.Nodes.Cast<Node>(), node => Assert.True(node.Logical));
            }
        }
    }
}
