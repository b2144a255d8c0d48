/*
 * Sorts a SortableBindingList of places through the IBindingList interface a grid uses. It sorts
 * by a string property both ways, and by a nullable int where missing values come first. No
 * controls are created, so neither the GUI environment nor the gui collection is needed.
 */
using System.ComponentModel;
using System.Linq;
using com.mivenia.framework.gui.grid;
using Xunit;

namespace com.mivenia.tests.gui
{
    public class SortableBindingListTests
    {
        public class Ort
        {
            public string Name { get; set; }
            public int? Einwohner { get; set; }
        }

        private static SortableBindingList<Ort> Orte()
        {
            // Aarau has no population, so ascending order puts it ahead of Chur (35) and Bern
            // (130).
            return SortableBindingList<Ort>.GetList(new[]
            {
                new Ort { Name = "Bern", Einwohner = 130 },
                new Ort { Name = "Aarau", Einwohner = null },
                new Ort { Name = "Chur", Einwohner = 35 }
            });
        }

        private static void Sort(IBindingList list, string property, ListSortDirection direction)
        {
            // Looks the property up by name as a PropertyDescriptor, which is what ApplySort
            // takes.
            list.ApplySort(TypeDescriptor.GetProperties(typeof(Ort))[property], direction);
        }

        [Fact]
        public void SortsByPropertyBothWays()
        {
            var orte = Orte();

            Sort(orte, nameof(Ort.Name), ListSortDirection.Ascending);
            Assert.Equal(new[] { "Aarau", "Bern", "Chur" }, orte.Select(o => o.Name));
            Sort(orte, nameof(Ort.Name), ListSortDirection.Descending);
            Assert.Equal(new[] { "Chur", "Bern", "Aarau" }, orte.Select(o => o.Name));
            // IsSorted is reached through the interface, and it stays true after sorting again.
            Assert.True(((IBindingList)orte).IsSorted);
        }

        [Fact]
        public void MissingValuesComeFirstAscending()
        {
            var orte = Orte();

            Sort(orte, nameof(Ort.Einwohner), ListSortDirection.Ascending);

            Assert.Equal(new[] { "Aarau", "Chur", "Bern" }, orte.Select(o => o.Name));
        }
    }
}
