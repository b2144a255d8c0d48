/*
 * Writes a root object holding entities, a reference dictionary and the program version through
 * the XML serializer, and reads the result back into fresh objects. Writing takes each object's
 * Attributes and Nodes. Reading calls each attribute's setter and asks CreateFor for a handler per
 * child node name. Entities in the entity list are written in full, while other lists and the
 * dictionary hold references that reading resolves to the read entities. The tests also cover a
 * nested object written in an older version, a node that CreateFor cannot create, and the program
 * version compatibility rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.mivenia.framework.common.serializing;
using Xunit;

namespace com.mivenia.tests.framework
{
    public class XmlSerializerTests
    {
        public enum Art { Eltern, Kind }

        /// <summary>An entity written the way the family's business objects write themselves.</summary>
        public class Eintrag : SerializableObject
        {
            public string Name;
            public int? Nummer;
            public DateTime? Datum;
            public bool? Lebt;
            public Art Art;
            public Guid Quelle;
            public readonly List<string> Vornamen = new List<string>();
            public readonly List<Eintrag> Freunde = new List<Eintrag>();

            /// <summary>
            /// Written as the element's version; reading version 1 of this element fails.
            /// </summary>
            public override ObjectVersion Version => new ObjectVersion(2);

            /// <summary>
            /// Built anew on every access. Each attribute pairs its XML name with the current value
            /// for writing and a setter that reading calls.
            /// </summary>
            public override IEnumerable<IAttribute> Attributes => new IAttribute[]
            {
                new StringAttribute("name", false, Name, v => Name = v),
                new IntAttribute("nummer", true, Nummer, v => Nummer = v),
                new DateTimeAttribute("datum", true, Datum, v => Datum = v),
                new NullableBoolAttribute("lebt", true, Lebt, v => Lebt = v),
                new EnumAttribute<Art>("art", Art, v => Art = v),
                new GuidAttribute("quelle", true, Quelle, v => Quelle = v)
            };

            /// <summary>
            /// Used only for writing; reading asks CreateFor for the same nodes by name.
            /// </summary>
            public override IEnumerable<ISerializable> Nodes => new ISerializable[]
            {
                new SerializableStringList("Vornamen", Vornamen, Vornamen.Add),
                new SerializableList<Eintrag>("Freunde", Freunde, false)
            };

            public override ISerializable CreateFor(string nodeName)
            {
                switch (nodeName)
                {
                    // Reading adds each name to the list in the order read.
                    case "Vornamen": return new SerializableStringList(nodeName, Vornamen, Vornamen.Add);
                    // The factory's placeholder entity is replaced by the read entity with the
                    // same id.
                    case "Freunde": return new SerializableList<Eintrag>(nodeName, Freunde, n => new Eintrag(), false);
                }
                // A null handler for an unknown node makes the whole read return false.
                return null;
            }
        }

        /// <summary>The file's root: entities in an entity list, a dictionary of references, the program version.</summary>
        public class Ablage : SerializableObject
        {
            /// <summary>
            /// Filled by the ProgramVersion attribute's setter when reading; unset after writing.
            /// </summary>
            public int[] DateiVersion;
            public readonly List<Eintrag> Eintraege = new List<Eintrag>();
            public readonly Dictionary<Eintrag, Eintrag> Partner = new Dictionary<Eintrag, Eintrag>();

            public override ObjectVersion Version => new ObjectVersion(10429);

            public override IEnumerable<IAttribute> Attributes
            {
                // Writes the current program version; reading passes the stored number array to
                // the setter.
                get { yield return new ProgramVersion(t => DateiVersion = t); }
            }

            public override IEnumerable<ISerializable> Nodes => new ISerializable[]
            {
                new SerializableList<Eintrag>("Eintraege", Eintraege, true),
                new SerializableDictionary<Eintrag, Eintrag>("Partner", Partner)
            };

            public override ISerializable CreateFor(string nodeName)
            {
                switch (nodeName)
                {
                    case "Eintraege": return new SerializableList<Eintrag>(nodeName, Eintraege, n => new Eintrag(), true);
                    // Takes one factory for keys and one for values.
                    case "Partner": return new SerializableDictionary<Eintrag, Eintrag>(nodeName, Partner, n => new Eintrag(), n => new Eintrag());
                }
                return null;
            }
        }

        private static string Write(Ablage ablage)
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer().Write(stream, ablage);
                // The written bytes are decoded as UTF-8 for text checks and edits.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static bool Read(string xml, Ablage ablage)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                // Returns the serializer's success flag; the object is filled as far as reading
                // got.
                return new XmlSerializer().Read(stream, ablage);
            }
        }

        [Fact]
        public void WrittenObjectsAreReadBackEqual()
        {
            var quelle = Guid.NewGuid();
            var ablage = new Ablage();
            // Markup characters, umlauts, a negative number, a time to the second and false for a
            // nullable bool must all survive.
            ablage.Eintraege.Add(new Eintrag { Id = Guid.NewGuid(), Name = "Jörg <Müller> & Sohn", Nummer = -42, Datum = new DateTime(1950, 12, 31, 23, 5, 9), Lebt = false, Art = Art.Kind, Quelle = quelle });
            ablage.Eintraege[0].Vornamen.AddRange(new[] { "Jörg", "Peter" });
            // Leaves the optional fields unset; they must come back null, and the Guid as
            // Guid.Empty.
            ablage.Eintraege.Add(new Eintrag { Id = Guid.NewGuid(), Name = "" });

            var gelesen = new Ablage();
            Assert.True(Read(Write(ablage), gelesen));

            // The stored version equals the version of the program that wrote it.
            Assert.Equal(new ProgramVersion().Value, new ProgramVersion(gelesen.DateiVersion).Value);
            Assert.Equal(2, gelesen.Eintraege.Count);
            var a = gelesen.Eintraege[0];
            Assert.Equal(ablage.Eintraege[0].Id, a.Id);
            Assert.Equal("Jörg <Müller> & Sohn", a.Name);
            Assert.Equal(-42, a.Nummer);
            Assert.Equal(new DateTime(1950, 12, 31, 23, 5, 9), a.Datum);
            Assert.False(a.Lebt);
            Assert.Equal(Art.Kind, a.Art);
            Assert.Equal(quelle, a.Quelle);
            Assert.Equal(new[] { "Jörg", "Peter" }, a.Vornamen);
            var b = gelesen.Eintraege[1];
            Assert.Equal("", b.Name);
            Assert.Null(b.Nummer);
            Assert.Null(b.Datum);
            Assert.Null(b.Lebt);
            Assert.Equal(Guid.Empty, b.Quelle);
        }

        [Fact]
        public void ReferencesOutsideTheEntityListResolveToTheReadEntities()
        {
            var ablage = new Ablage();
            var anna = new Eintrag { Id = Guid.NewGuid(), Name = "Anna" };
            var bert = new Eintrag { Id = Guid.NewGuid(), Name = "Bert" };
            var carl = new Eintrag { Id = Guid.NewGuid(), Name = "Carl" };
            ablage.Eintraege.AddRange(new[] { anna, bert, carl });
            anna.Freunde.AddRange(new[] { carl, bert }); // references to entities written after anna
            carl.Freunde.Add(anna);
            ablage.Partner[anna] = bert;
            ablage.Partner[carl] = anna;

            var xml = Write(ablage);
            // A reference is written as version and id only.
            Assert.DoesNotContain("name=\"Anna\"", xml.Substring(xml.IndexOf("<Partner", StringComparison.Ordinal)));

            var gelesen = new Ablage();
            Assert.True(Read(xml, gelesen));
            var e = gelesen.Eintraege;
            // Anna's friends are Carl (index 2) then Bert (index 1), both written after her, and
            // must resolve in that order.
            Assert.Same(e[2], e[0].Freunde[0]);
            Assert.Same(e[1], e[0].Freunde[1]);
            Assert.Same(e[0], e[2].Freunde[0]);
            // Bert had no friends, so none may appear for him.
            Assert.Empty(e[1].Freunde);
            Assert.Equal(2, gelesen.Partner.Count);
            Assert.Same(e[1], gelesen.Partner[e[0]]);
            // Dictionary keys resolve as well, so lookups by the read entities work.
            Assert.Same(e[0], gelesen.Partner[e[2]]);
        }

        [Fact]
        public void ListWithTheSameReferenceTwiceResolvesBoth()
        {
            var ablage = new Ablage();
            var anna = new Eintrag { Id = Guid.NewGuid(), Name = "Anna" };
            var bert = new Eintrag { Id = Guid.NewGuid(), Name = "Bert" };
            ablage.Eintraege.AddRange(new[] { anna, bert });
            // The same reference appears twice in one list.
            anna.Freunde.AddRange(new[] { bert, bert });

            var gelesen = new Ablage();
            Assert.True(Read(Write(ablage), gelesen));
            var e = gelesen.Eintraege;
            Assert.Equal(2, e[0].Freunde.Count);
            Assert.Same(e[1], e[0].Freunde[0]);
            // Both list entries must resolve to Bert; neither may be dropped.
            Assert.Same(e[1], e[0].Freunde[1]);
        }

        [Theory]
        [InlineData("<Eintrag version=\"2\"", "<Eintrag version=\"1\"")] // an older data format of a nested object
        [InlineData("</Ablage>", "<Unbekannt version=\"1\" /></Ablage>")] // a node the object cannot create
        public void ReadStopsAtAForeignNode(string original, string replacement)
        {
            var ablage = new Ablage();
            ablage.Eintraege.Add(new Eintrag { Id = Guid.NewGuid(), Name = "Anna" });
            var xml = Write(ablage);
            // Makes sure the edited text actually occurs in the written XML.
            Assert.Contains(original, xml);

            // Either edit must make the read return false.
            Assert.False(Read(xml.Replace(original, replacement), new Ablage()));
        }

        [Fact]
        public void ProgramVersionAcceptsOnlyEqualOrListedOlderFiles()
        {
            var current = new ProgramVersion();
            // The current version accepts [11] but refuses [11, 1] and [10, 9].
            Assert.True(current.IsCompatible(new ProgramVersion(new[] { 11 })));
            Assert.False(current.IsCompatible(new ProgramVersion(new[] { 11, 1 })));
            Assert.False(current.IsCompatible(new ProgramVersion(new[] { 10, 9 })));
            var nine = new ProgramVersion(new[] { 9, 0 });
            // Version 9.0 accepts 8.999 but refuses 8.998.
            Assert.True(nine.IsCompatible(new ProgramVersion(new[] { 8, 999 })));
            Assert.False(nine.IsCompatible(new ProgramVersion(new[] { 8, 998 })));
        }
    }
}
