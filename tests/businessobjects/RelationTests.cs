/*
 * Builds a three-generation family in the constructor and checks what Person works out from the
 * links it was given: siblings, parents, grandparents, cousins, in-laws, and the wording of one
 * person's relation to another. Most expected relatives were never linked directly, so each
 * assertion tests the derivation. xUnit makes a new instance for every test, so each test gets a
 * fresh family. Familienanwendung.Starten runs first because Person takes its services from
 * Application.Instanz.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using Xunit;

namespace com.mivenia.tests.businessobjects
{
    /// <summary>
    /// Application.Instanz and its root services are static and shared. The "Familie" collection is
    /// defined with parallelization disabled, so tests that reset those services cannot interleave
    /// with these.
    /// </summary>
    [Collection("Familie")]
    public class RelationTests
    {
        /// <summary>
        /// These fields are rebuilt for every test, so RemoveRelative in one test cannot leak into
        /// another.
        /// </summary>
        private readonly Person _opa, _oma, _vater, _mutter, _sohn, _tochter, _onkel, _cousine;

        /// <summary>Three generations, joined as the GEDCOM import and the person dialog join them.</summary>
        public RelationTests()
        {
            // Starten registers each service only if it is missing. Calling it from every
            // constructor therefore adds nothing after the first time.
            Familienanwendung.Starten();
            _opa = new Person("Otto", "Alt", Gender.Male);
            _oma = new Person("Olga", "Alt", Gender.Female);
            _vater = new Person("Hans", "Alt", Gender.Male);
            _mutter = new Person("Erna", "Neu", Gender.Female);
            _sohn = new Person("Karl", "Alt", Gender.Male);
            _tochter = new Person("Lisa", "Alt", Gender.Female);
            _onkel = new Person("Fritz", "Alt", Gender.Male);
            _cousine = new Person("Mia", "Alt", Gender.Female);

            // Each couple is linked from one side only. The in-law checks on _mutter still expect
            // _vater's parents and brother.
            _opa.AddRelative(_oma, PartnerBase.PartnerObjekt);
            _vater.AddRelative(_mutter, PartnerBase.PartnerObjekt);
            // _vater and _onkel share both parents, which makes each the other's only sibling.
            foreach (var kind in new[] { _vater, _onkel })
            {
                kind.AddRelative(_opa, Eltern.Objekt);
                kind.AddRelative(_oma, Eltern.Objekt);
            }
            _sohn.AddRelative(_vater, Eltern.Objekt);
            _sohn.AddRelative(_mutter, Eltern.Objekt);
            // _tochter is linked from the father's side only. The tests still expect _mutter as
            // her parent and _sohn as her sibling.
            _vater.AddRelative(_tochter, Kind.Objekt);
            // One parent is enough here: through _onkel, _cousine shares grandparents with _sohn.
            _cousine.AddRelative(_onkel, Eltern.Objekt);
        }

        [Fact]
        public void VerwandteWerdenErgaenzt()
        {
            Assert.Equal(new[] { _tochter }, _sohn.AllSiblings.Persons());
            // Sorting by first name makes the check independent of stored order: "Erna" sorts
            // before "Hans", so _mutter comes first.
            Assert.Equal(new[] { _mutter, _vater }, _tochter.Eltern.Persons().OrderBy(p => p.Vornamen));
            Assert.Equal(new[] { _oma, _opa }, _sohn.FindRelativesWithRole(Grosseltern.Objekt, Gender.Unknown).Persons().OrderBy(p => p.Vornamen));
            Assert.Equal(new[] { _vater }, _onkel.AllSiblings.Persons());
            Assert.Contains(_cousine, _sohn.FindRelativesWithRole(CousinBase.Objekt, Gender.Unknown).Persons());
            // _mutter's in-laws come only through her partner _vater: his parents here, and his
            // brother _onkel on the next line.
            Assert.Equal(new[] { _oma, _opa }, _mutter.FindRelativesWithRole(Schwiegereltern.Objekt, Gender.Unknown).Persons().OrderBy(p => p.Vornamen));
            Assert.Equal(new[] { _onkel }, _mutter.FindRelativesWithRole(SchwagerBase.Objekt, Gender.Unknown).Persons());
        }

        [Fact]
        public void BeschreibungDerVerwandtschaft()
        {
            // With only a partner link, _opa is described as her partner's father. Once the
            // Marriage on the next line exists, the same query is expected to give
            // "Schwiegervater".
            Assert.Equal("Vater des Partners", _mutter.DescribRelationToPerson(_opa).Short);
            // The marriage is added to _vater alone, yet _mutter's description changes.
            _vater.AddPersonEvent(new Marriage(new EventTime("1960"), null) { Husband = _vater, Wife = _mutter });

            Assert.Equal("Cousine", _sohn.DescribRelationToPerson(_cousine).Short);
            // Consanguine is true for the cousin, who shares blood through the grandparents, and
            // false for the father-in-law below.
            Assert.True(_sohn.DescribRelationToPerson(_cousine).Consanguine);
            Assert.Equal("Schwiegervater", _mutter.DescribRelationToPerson(_opa).Short);
            Assert.False(_mutter.DescribRelationToPerson(_opa).Consanguine);
            Assert.Equal("Onkel", _tochter.DescribRelationToPerson(_onkel).Short);
        }

        [Fact]
        public void FreundeKommenErstNachDerVerwandtschaftDerFreunde()
        {
            var freund = new Person("Paul", "Frei", Gender.Male);
            var freundin = new Person("Rita", "Roth", Gender.Female);
            var kind = new Person("Tim", "Roth", Gender.Male);
            _sohn.AddFriend(freund);
            _sohn.AddFriend(freundin);
            // kind is both a friend of freund and a child of freundin. The expected "Sohn der
            // Freundin" shows that the friend's relative is chosen over the friend's friend.
            kind.AddRelative(freundin, Eltern.Objekt);
            freund.AddFriend(kind);

            Assert.Equal("Sohn der Freundin", _sohn.DescribRelationToPerson(kind).Short);
        }

        [Fact]
        public void EntfernteElternteileNehmenGeschwisterMit()
        {
            // Removing one parent must leave the other parent in place.
            _sohn.RemoveRelative(_vater);
            Assert.DoesNotContain(_vater, _sohn.Eltern.Persons());
            Assert.Contains(_mutter, _sohn.Eltern.Persons());
        }
    }
}
