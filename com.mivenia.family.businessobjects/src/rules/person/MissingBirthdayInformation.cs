/*
 * Three completeness checks on a person, each a Rule<IPerson> with Severity.Severe that decides in
 * IsValid and keeps no numeric limit. In each, HasIntLimit is false, SetIntLimit ignores its
 * argument and GetIntLimit returns null. They check for a known birth year, a date on every event,
 * and a known death year for someone marked dead. Each message template is just {0}. CurrentValue
 * supplies either false or the first offending event, and none of the three has a counter object.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class WithoutBirthdayInformation : Rule<IPerson>
    {
        public WithoutBirthdayInformation()
            : base(
                "Geburtsdatum zur Person",
                "erzeugt_0_wenn_das_geburtsdatum_der_person_unbekannt_ist",
                "{0}",
                Severity.Severe)
        {
        }
        #region Overrides of Rule<IPerson>

        protected override bool IsValid(IPerson person)
        {
            // A person passes only with a Birth whose year YearOfDate can read; a missing Birth
            // and a Birth without a year fail alike.
            return ((IPersonData)person).Birth == null
                ? false : PersonEventHelper.YearOfDate(((IPersonData)person).Birth).HasValue;
        }

        protected override object CurrentValue(IPerson objectToValidate)
        {
            // This check has no measured value, so a constant false is given.
            return false;
        }

        #region ForResult
        public override bool HasIntLimit => false;
        /// <summary>
        /// Accepts no limit; the argument is ignored.
        /// </summary>
        public override void SetIntLimit(int i)
        {
        }

        public override int? GetIntLimit()
        {
            return null;
        }

        #endregion
        #endregion

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return false; }
        }

        public override IPerson CounterObject(IPerson person)
        {
            return null;
        }

        #endregion
    }
   
    public class EachEventWithDateInformation : Rule<IPerson>
    {
       public EachEventWithDateInformation()
           : base(
               "Ereignis ohne Datum",
               "erzeugt_0_wenn_ein_ereignis_einer_person_keine_datumsangabe_enthaelt",
               "{0}",
               Severity.Severe)
        {
        }
        #region Overrides of Rule<IPerson>

        protected override bool IsValid(IPerson person)
        {
            // All is true on an empty sequence, so a person without events passes.
            return ((IPersonData)person).PersonEvents.All(pe => pe.HasDate());
        }

        protected override object CurrentValue(IPerson objectToValidate)
        {
          // Returns the first event lacking a date, or null when every event has one.
          return   ((IPersonData)objectToValidate).PersonEvents.FirstOrDefault(pe => !pe.HasDate());
        }

        #region ForResult
        public override bool HasIntLimit => false;
        public override void SetIntLimit(int i)
        {
        }

        public override int? GetIntLimit()
        {
            return null;
        }

        #endregion
        #endregion

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return false; }
        }

        public override IPerson CounterObject(IPerson person)
        {
            return null;
        }

        #endregion
    }
    public class MissingDateOfDeath : Rule<IPerson>
    {
        public MissingDateOfDeath()
            : base(
                "Sterbedatum zur toten Person",
                "erzeugt_0_wenn_das_sterbedatum_zur_person_unbekannt_ist",
                "{0}",
                Severity.Severe)
        {
        }
        #region Overrides of Rule<IPerson>

        protected override bool IsValid(IPerson person)
        {
            // Only persons with Lebt false are checked; anyone else passes without Death being
            // looked at.
            if (((IPersonData)person).Lebt == false)
            {
                // Fails when Death is missing or when YearOfDate finds no year in it.
                if (((IPersonData)person).Death == null || !PersonEventHelper.YearOfDate(((IPersonData)person).Death).HasValue) return false;
            }

            return true;
        }

        protected override object CurrentValue(IPerson objectToValidate)
        {
          // Constant false, as in WithoutBirthdayInformation, since there is no measured value.
          return false;
        }

        #region ForResult
        public override bool HasIntLimit => false;
        public override void SetIntLimit(int i)
        {
        }

        public override int? GetIntLimit()
        {
            return null;
        }

        #endregion
        #endregion

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return false; }
        }

        public override IPerson CounterObject(IPerson person)
        {
            return null;
        }

        #endregion
    }
}
