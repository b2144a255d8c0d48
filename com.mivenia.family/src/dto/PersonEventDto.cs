/*
 * Adapts a PersonEvent for display and editing. The display properties, along with the editable
 * ClassName, TechnicalDate and Remark, pass straight through to the wrapped event, so edits change
 * it directly. Validation attributes forbid a future TechnicalDate and tie a check against the
 * person's birth to it.
 */
using System;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.ereignis.validation;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto.validation;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation;
using com.mivenia.framework.gui.validation.attributes;

namespace com.mivenia.family.dto
{
    public class PersonEventDto : IPersonEventDto
    {
        private readonly PersonEvent personEvent;

        public PersonEventDto(PersonEvent personEvent)
        {
            this.personEvent = personEvent;
        }

        public IPersonEvent PersonEvent => personEvent;
        

         public bool IsNotNull => personEvent.IsNotNull;

        public bool WithClassName => personEvent.WithClassName;

        /// <summary>
        /// An event counts as having a location whenever its LocationId differs from the default
        /// Guid value.
        /// </summary>
        public bool WithLocation => personEvent.LocationId != new Guid();

        public string TitleDisplay => personEvent.TitleDisplay;


        public string TypeDisplay => personEvent.CustomTypeDisplay;

        public string EventTimeDisplay => personEvent.EventTimeDisplay;

        public string LocationName => personEvent.LocationName;

        /// <summary>
        /// Reads the same Bemerkung field as Remark below, but only Remark can write it.
        /// </summary>
        public string RemarkDisplay => personEvent.Bemerkung;

        public string ClassName
        {
            get { return personEvent.ClassName; }
            set { personEvent.ClassName = value; }
        }

        [NoFutureDate(Severity.Error)]
        public string TechnicalDate
        {
            get { return personEvent.TechnicalDate; }
            set { personEvent.TechnicalDate = value; }
        }

        public string Remark
        {
            get { return personEvent.Bemerkung; }
            set { personEvent.Bemerkung = value; }
        }

        /// <summary>
        /// The attribute names TechnicalDate as the checked property; when the event has no
        /// GetPerson delegate, null is passed as the person.
        /// </summary>
        [MustNotBeEarlierThanBirth(Severity.Error, "TechnicalDate")]
        public ValidationMethodResult MustNotBeEarlierThanBirth() => PersonEventValidation.MustNotBeEarlierThanBirthOf(this, this.personEvent.GetPerson?.Invoke());
    }
}
