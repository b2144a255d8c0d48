/*
 * Checks the distance between coordinates parsed from text or from numbers, and checks that a file
 * dropped as drag data yields no location id. Both coordinate parsing and drag decoding are called
 * statically, without further setup.
 */
using System;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using Xunit;

namespace com.mivenia.tests.businessobjects
{
    public class LocationTests
    {
        [Fact]
        public void EntfernungBerlinMuenchen()
        {
            var berlin = GeoCoordinate.FromStrings("52.52", "13.405");
            // The decimal comma is parsed as well as the decimal dot used for Berlin above.
            var muenchen = GeoCoordinate.FromStrings("48,1372", "11,5755");

            // A precision of 0 rounds both values to whole meters before comparing.
            Assert.Equal(503967, berlin.DistanceInMeter(muenchen), 0);
            // One degree of latitude at the equator must come out as 111120 m, which is 60 × 1852,
            // and must match to six decimals.
            Assert.Equal(111120, GeoCoordinate.FromDoubles(0, 0).DistanceInMeter(GeoCoordinate.FromDoubles(1, 0)), 6);
        }

        /// <summary>A picture file dragged from the file manager onto the person dialog's place box carries no place.</summary>
        [Fact]
        public void AbgelegteDateiIstKeinOrt()
        {
            // A file-drop payload holding only a path, with no location data in it.
            var datei = new DataObject(DataFormats.FileDrop, new[] { "/home/anna/Bilder/hochzeit.jpg" });

            // The arguments are key state 0, position (10, 10), all effects allowed and none
            // chosen; Guid.Empty is the "no location" result.
            Assert.Equal(Guid.Empty, LocationDrag.DragDataToGuid(new DragEventArgs(datei, 0, 10, 10, DragDropEffects.All, DragDropEffects.None)));
        }
    }
}
