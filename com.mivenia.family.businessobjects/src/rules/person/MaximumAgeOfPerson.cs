/*
 * Four age rules for a person, each built on LesserThanRule<IPerson>. Each constructor hands the
 * base a rule name, a description key, a message key, a default limit and a static function that
 * reduces a person to one whole number of years, then sets EqualsAllowed to true. The functions
 * read birth data through IPersonData and PersonEventHelper and fall back to 0 whenever a year
 * cannot be worked out, so missing data never raises the value. HasCounterObject and CounterObject
 * name the relative tied to that value: none for the overall age, the youngest known child for
 * mothers and fathers, and the farthest-apart sibling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class MaximumAgeOfPerson : LesserThanRule<IPerson>
    {
        private const int HoechstAlterLebendePersonDefaultWert = 107;

        public MaximumAgeOfPerson()
            : base(
                "Hoechstalter lebende Person",
                "erzeugt_0_wenn_lebende_personen_ueber_1_jahre_alt_sind_selbst_wenn_die_regel_ausgeschaltet_ist_wird_angebommen_dass_personen_tot_sind_die_gerechnet_ueber_1_jahre_alt_waeren_",
                "_0_waere_1_jahre_alt",
                HoechstAlterLebendePersonDefaultWert,
                AgeInYears
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// Only a person whose Lebt is not false gets a real age: the years since birth, or 0 when
        /// YearsSince returns null for an unknown birth. Example: a living person born 110 years
        /// ago gives 110, over the default 107.
        /// </summary>
        private static int AgeInYears(IPerson person)
        {
            // toter person wird als 0 gerechnet => damit ist die res passend auch für die tote Person
            return ((IPersonData) person).Lebt != false ? PersonEventHelper.YearsSince(((IPersonData) person).Birth) ?? 0 : 0;
        }

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return false; }
        }

        /// <summary>
        /// No related person belongs to this value, so null is returned, in line with
        /// HasCounterObject being false.
        /// </summary>
        public override IPerson CounterObject(IPerson person)
        {
            return null;
        }

        #endregion
    }

    public class MaximumAgeOfMother : LesserThanRule<IPerson>
    {
        private const int HoechstAlterMutterDefaultWert = 50;

        public MaximumAgeOfMother()
            : base(
                "Hoechstalter Mutter",
                "erzeugt_0_wenn_muetter_ueber_1_jahre_alt_sind",
                "_0_war_bei_gebut_von_2_1_jahre_alt",
                HoechstAlterMutterDefaultWert,
                HighestAgeInYears
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// For a woman, takes each child relationship in Kinder and measures her age at that
        /// child's birth with YearsBetween(child birth, her birth). An age that cannot be worked
        /// out becomes 0, and the highest is kept. With no children, DefaultIfEmpty supplies 0, and
        /// any other Geschlecht gives 0. Example: children born when she was 24 and 52 give 52,
        /// above the default 50.
        /// </summary>
        private static int HighestAgeInYears(IPerson person)
        {
            return ((IPersonData) person).Geschlecht == Gender.Female
                       ? ((IPersonData) person)
                             .Kinder
                             .Select(kind => PersonEventHelper.YearsBetween(kind.Relative.Birth, ((IPersonData) person).Birth))
                             .Select(delta => delta.GetValueOrDefault())
                             .DefaultIfEmpty()
                             .Max()
                       : 0;
        }

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return true; }
        }

        /// <summary>
        /// Orders her own children by years since birth, youngest first, and sends children with an
        /// unknown birth to the end via int.MaxValue. The youngest known child is the one born when
        /// the parent was oldest. Returns null when OwnChildren is empty.
        /// </summary>
        public override IPerson CounterObject(IPerson person)
        {
            return person.OwnChildren().OrderBy(c => PersonEventHelper.YearsSince(((IPersonData)c).Birth) ?? int.MaxValue).FirstOrDefault();
        }

        #endregion
    }

    public class MaximumAgeOfFather : LesserThanRule<IPerson>
    {
        private const int HoechstAlterVaterDefaultWert = 85;

        public MaximumAgeOfFather()
            : base(
                "Hoechstalter Vater",
                "erzeugt_0_wenn_vaeter_ueber_1_jahre_alt_sind",
                "_0_war_bei_geburt_von_2_1_jahre_alt",
                HoechstAlterVaterDefaultWert,
                HighestAgeInYears
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// Same measure as for mothers, but only for Geschlecht Male. Anyone else gets an empty
        /// list, which DefaultIfEmpty turns into the single value 0. Example: a father aged 44 and
        /// 88 at two births gives 88, over the default 85.
        /// </summary>
        private static int HighestAgeInYears(IPerson person)
        {
            return (((IPersonData) person).Geschlecht == Gender.Male ? ((IPersonData) person).Kinder : new List<Relationship>())
                .Select(kind => PersonEventHelper.YearsBetween(kind.Relative.Birth, ((IPersonData) person).Birth))
                .Select(delta => delta.HasValue ? delta.Value : 0)
                .DefaultIfEmpty()
                .Max();
        }

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return true; }
        }

        /// <summary>
        /// Picks the youngest own child with a known birth, exactly as for mothers, or null without
        /// own children.
        /// </summary>
        public override IPerson CounterObject(IPerson person)
        {
            return person.OwnChildren().OrderBy(c => PersonEventHelper.YearsSince(((IPersonData)c).Birth) ?? int.MaxValue).FirstOrDefault();
        }

        #endregion
    }

    public class MaximumAgeDeltaSiblings : LesserThanRule<IPerson>
    {
        private const int MaximaleAltersDifferenzZwischenGeschwisternDefaultWert = 40;

        public MaximumAgeDeltaSiblings()
            : base(
                "Altersdifferenz zwischen Geschwistern",
                "erzeugt_0_wenn_die_altersdifferenz_von_1_jahren_zwischen_geschwistern_ueberschritten_wurde",
                "altersdifferenz_zwischen_0_und_2_ist_1_jahre",
                MaximaleAltersDifferenzZwischenGeschwisternDefaultWert,
                MaxDeltaToSibling
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// Takes every relative found under the sibling role and computes the years between this
        /// person's birth and theirs. The largest absolute value is kept, so an older and a younger
        /// sibling count alike. Unknown gaps become 0, and no siblings give 0. Example: siblings 12
        /// years older and 41 years younger give 41, over the default 40.
        /// </summary>
        private static int MaxDeltaToSibling(IPerson person)
        {
            return person
                .FindRelativesWithRole(Geschwister.GeschwisterObjekt, Gender.Unknown)
                .Select(r => PersonEventHelper.YearsBetween(((IPersonData) person).Birth, r.Relative.Birth))
                .Select(delta => delta.HasValue ? Math.Abs(delta.Value) : 0)
                .DefaultIfEmpty()
                .Max();
        }

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the sibling with the largest absolute age gap. Siblings whose gap cannot be
        /// dated count as 0 and so sort behind any known gap. Returns null when there are no
        /// siblings.
        /// </summary>
        public override IPerson CounterObject(IPerson person)
        {
            return person
                .FindRelativesWithRole(Geschwister.GeschwisterObjekt, Gender.Unknown)
                .Persons()
                .OrderByDescending(
                    sib => Math.Abs(PersonEventHelper.YearsBetween(((IPersonData) person).Birth, ((IPersonData) sib).Birth) ?? 0)
                ).FirstOrDefault();
        }

        #endregion
    }
}
