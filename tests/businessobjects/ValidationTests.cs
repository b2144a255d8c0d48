/*
 * Checks the person plausibility rules and the named assertions on small, hand-built people. Rules
 * run through PlausibilityChecks and write their states into the shared status facility, which the
 * constructor empties. Assertions run directly, and their errors are counted from log events under
 * the IPerson logger, captured by one memory appender set up for the whole class. Tests that
 * change a rule's limit restore it in finally, because the rules engine is a root service shared
 * by the whole collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.mivenia.family.businessobjects.assertions;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.dto;
using Application = com.mivenia.framework.common.Application;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Xunit;

namespace com.mivenia.tests.businessobjects
{
    [Collection("Familie")]
    public class ValidationTests
    {
        /// <summary>
        /// One appender for the class. The static constructor attaches it through
        /// BasicConfigurator, and Fehler clears it before each count.
        /// </summary>
        private static readonly MemoryAppender Protokoll = new MemoryAppender();

        static ValidationTests()
        {
            BasicConfigurator.Configure(Protokoll);
        }

        private readonly IBusinessobjectStatusFacility<IPerson> _status;

        public ValidationTests()
        {
            Familienanwendung.Starten();
            _status = Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>();
            // The facility is shared through Application.Instanz. Without clearing it, Single and
            // CountErrors would also see states left by earlier tests.
            _status.RemoveAll();
        }

        /// <summary>
        /// The birth text goes straight to EventTime. The tests pass either a year or
        /// year#month#day.
        /// </summary>
        private static Person Geboren(string vorname, string geburt)
        {
            var person = new Person(vorname, "Muster", Gender.Female);
            person.AddPersonEvent(new GeneralEvent(EventType.Birth, new EventTime(geburt), null));
            return person;
        }

        /// <summary>
        /// Nothing clears the facility between calls within a test, so states of every person
        /// checked so far stay there. The filter on Object limits the returned rule names to this
        /// person.
        /// </summary>
        private IEnumerable<string> Regelverstoesse(Person person)
        {
            person.PlausibilityChecks(_status);
            return _status.States.Where(s => s.Object == person).Select(s => s.Rulename);
        }

        /// <summary>
        /// The count is the number of Error-level events logged under IPerson's full type name
        /// while this one assertion ran. For a death before birth it is 1, for a clean person 0.
        /// </summary>
        private static int Fehler(Person person, string zusicherung)
        {
            Protokoll.Clear();
            Assertions.ByName(zusicherung).Assert(person);
            return Protokoll.GetEvents().Count(e => e.Level == Level.Error && e.LoggerName == typeof(IPerson).FullName);
        }

        /// <summary>
        /// The family of the issue: a child born before its father, a person born 1850 without a death date; then the
        /// father's highest age is set to 25 the way the rules list's grid hands on the typed text.
        /// </summary>
        [Fact]
        public void RegelnZurFamilieUndGeaenderteGrenze()
        {
            // Franz is born 1930 as Johann's son, and Peter 1925 as Franz's son, so the child is
            // five years older than his father.
            var johann = Familienanwendung.Familienmitglied("Johann", Gender.Male, "1900#3#1");
            var franz = Familienanwendung.Familienmitglied("Franz", Gender.Male, "1930#5#10", johann);
            var peter = Familienanwendung.Familienmitglied("Peter", Gender.Male, "1925#8#13", franz);
            Familienanwendung.Familienmitglied("Karl", Gender.Male, "1962#10#15", franz);
            var georg = Familienanwendung.Familienmitglied("Georg", Gender.Male, "1850#11#16");
            IRule<IPerson> vater = Application.Instanz.GetRootService<IRulesEngine<IPerson>>().Rule(Rules.MaximumAgeFather);

            Regelverstoesse(franz);
            // Single requires exactly one parent-age state on franz. Its DTO description must name
            // the child peter.
            var elternZuJung = _status.States.Single(s => s.Object == franz && s.Rulename == Rules.MinimumAgeParentship);
            Assert.Contains(peter.Name, new ObjectStatusPersonDto(elternZuJung).ObjectDescription);
            // born 1850 and no death: taken for dead, so the death date is missing and the living person's age is not checked
            Assert.Contains(Rules.PersonDeadWithoutDate, Regelverstoesse(georg));
            Assert.DoesNotContain(Rules.MaximumAgePersonAlive, Regelverstoesse(georg));
            // Johann was 30 at Franz's birth, which is within the limit in force at this point.
            Assert.DoesNotContain(Rules.MaximumAgeFather, Regelverstoesse(johann));

            // The limit goes in as the text "25" through a RuleDto, as the grid passes it. Johann
            // at 30 now breaks the rule.
            new RuleDto<IPerson>(vater).Referenzvalue = "25";
            try
            {
                Assert.Contains(Rules.MaximumAgeFather, Regelverstoesse(johann));
            }
            finally
            {
                // Restoring in finally keeps the lowered limit from reaching later tests, even
                // when the assertion fails.
                vater.SetIntLimit(85);
            }
        }

        [Fact]
        public void LebendePersonUeberHoechstalter()
        {
            // Greta, born 1890 and marked as living, is far older than Berta, born the same year,
            // who died 1970 at 80.
            var uralt = Geboren("Greta", "1890");
            uralt.Lebt = true;
            var verstorben = Geboren("Berta", "1890");
            verstorben.AddPersonEvent(new Death(new EventTime("1970"), null, null, null));

            Assert.Contains(Rules.MaximumAgePersonAlive, Regelverstoesse(uralt));
            Assert.DoesNotContain(Rules.MaximumAgePersonAlive, Regelverstoesse(verstorben));
            // Both persons' states are now in the facility. Only one of them may be an error.
            Assert.Equal(1, _status.CountErrors);
        }

        [Fact]
        public void HeiratZuJung()
        {
            // The bride marries at 15 (1955 − 1940) and the groom at 35. The same marriage is
            // recorded on both persons.
            var braut = Geboren("Anna", "1940");
            var braeutigam = Geboren("Paul", "1920");
            braeutigam.AddRelative(braut, PartnerBase.PartnerObjekt);
            braut.AddPersonEvent(new Marriage(new EventTime("1955"), null) { Husband = braeutigam, Wife = braut });
            braeutigam.AddPersonEvent(new Marriage(new EventTime("1955"), null) { Husband = braeutigam, Wife = braut });

            Assert.Contains(Rules.MinimumAgeMarriage, Regelverstoesse(braut));
            Assert.DoesNotContain(Rules.MinimumAgeMarriage, Regelverstoesse(braeutigam));
        }

        [Fact]
        public void TodVorDerGeburt()
        {
            var person = Geboren("Hanna", "1950#5#1");
            // The death year 1949 lies before the 1950 birth. The person on the next assertion has
            // no death at all.
            person.AddPersonEvent(new Death(new EventTime("1949"), null, null, null));

            Assert.Equal(1, Fehler(person, Assertions.DeathBeforeBirth));
            Assert.Equal(0, Fehler(Geboren("Ida", "1950"), Assertions.DeathBeforeBirth));
        }

        [Fact]
        public void TaufeVorDerGeburt()
        {
            var person = Geboren("Klara", "1950#5#1");
            // A christening on 20 April is before the 1 May birth; the second person's is on 20
            // May, after it.
            person.AddPersonEvent(new GeneralEvent(EventType.Christening, new EventTime("1950#4#20"), null));
            var getauft = Geboren("Emma", "1950#5#1");
            getauft.AddPersonEvent(new GeneralEvent(EventType.Christening, new EventTime("1950#5#20"), null));

            Assert.Equal(1, Fehler(person, Assertions.ChristeningBeforeBirth));
            Assert.Equal(0, Fehler(getauft, Assertions.ChristeningBeforeBirth));
        }

        /// <summary>A name with a '&lt;' that starts no known letter is added, not hung on.</summary>
        [Fact]
        public void NameMitUnbekanntemZeichen()
        {
            // AddName runs on a worker thread, and Wait returns false after ten seconds. A hang
            // therefore fails the test instead of blocking the run.
            Assert.True(Task.Run(() => NameMachine.Instance.AddName("Ab<x", NameMachine.Gender.Female)).Wait(10000));
            // NameMachine.Instance is shared, so the test name is removed again.
            NameMachine.Instance.RemoveName("Ab<x");
        }
    }
}
