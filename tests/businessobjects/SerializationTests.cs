/*
 * Round-trips persons through the XML serializer the way the family file does, then reads a
 * picture's stored frame under a culture whose decimal mark is the comma. The constructor starts
 * the family application before each test. The shared "Familie" collection keeps these tests from
 * running in parallel with other classes in that collection, which also start the application. The
 * persons test checks three things: the order of the ids, field-by-field equality, and that a
 * relative read back is the same instance as the entity read from the list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.framework.common.serializing;
using Xunit;

namespace com.mivenia.tests.businessobjects
{
    [Collection("Familie")]
    public class SerializationTests
    {
        public SerializationTests()
        {
            // xUnit creates a new instance for every test, so the application is started before
            // each one.
            Familienanwendung.Starten();
        }

        /// <summary>Persons are stored as the family file stores them: in full inside an entity list, relatives as references.</summary>
        [Fact]
        public void PersonenWerdenGeschriebenUndGelesen()
        {
            var mutter = new Person("Erna", "Neu", Gender.Female) { Note = "Lehrerin" };
            // The birth time is given in its stored text form, so that form must survive the round
            // trip.
            mutter.AddPersonEvent(new GeneralEvent(EventType.Birth, new EventTime("1930#2#3"), null));
            var kind = new Person("Karl", "Neu", Gender.Male);
            // Makes the mother Karl's parent; Karl's relation is written only as a reference to
            // her.
            kind.AddRelative(mutter, Eltern.Objekt);
            var personen = new List<IPerson> { mutter, kind };

            var stream = new MemoryStream();
            // The true flag writes each person in full inside the entity list.
            new XmlSerializer().Write(stream, new SerializableList<IPerson>("persons", personen, true));
            var gelesen = new List<IPerson>();
            // The factory creates an empty Person for each node, which reading then fills; Read
            // returns false if the input cannot be read.
            Assert.True(new XmlSerializer().Read(new MemoryStream(stream.ToArray()), new SerializableList<IPerson>("persons", gelesen, n => new Person(), true)));

            Assert.Equal(personen.Select(p => p.Id), gelesen.Select(p => p.Id));
            for (var i = 0; i < personen.Count; i++)
            {
                // The out text names the first difference and serves as the assertion message when
                // the persons differ.
                Assert.True(((Person)personen[i]).IsEqualTo(gelesen[i], out var unterschied), unterschied);
            }
            var erna = (Person)gelesen[0];
            Assert.Equal("Lehrerin", erna.Note);
            Assert.Equal(Gender.Female, erna.Geschlecht);
            // The parent must resolve to the very instance read from the list, not to a separate
            // copy.
            Assert.Same(erna, ((Person)gelesen[1]).Eltern.Single().Relative);
        }

        /// <summary>A picture's stored cut-out, written with decimal dots, is read back where the decimal mark is the comma.</summary>
        [Fact]
        public void BildausschnittWirdUnterDeutscherKulturGelesen()
        {
            var kultur = Thread.CurrentThread.CurrentCulture;
            // The old culture is saved and restored in finally, so later tests on this thread keep
            // their own culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The frame is stored as fractions of the picture. On a 200 × 100 picture, 0.25
                // gives x = 50 and y = 25, and the span 0.25–0.75 gives width 100 and height 50.
                var herkunft = new PictureOrigin("portrait.jpg#0.25;0.25-0.75;0.75#0#LARGE");
                Assert.Equal(new Rectangle(50, 25, 100, 50), herkunft.Frame.ToRectangle(new Size(200, 100)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultur;
            }
        }
    }
}
