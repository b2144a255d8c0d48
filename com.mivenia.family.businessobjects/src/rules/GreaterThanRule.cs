/*
 * Base for rules that pass when an int read from the object lies above a lower limit, or on it
 * when EqualsAllowed is set. The subclass supplies the selector and the starting limit. IsValid
 * does the comparison, and CurrentValue reports the same number for the status entry. SetIntLimit
 * can replace the limit later, and that new limit is the one later checks use.
 */
namespace com.mivenia.family.businessobjects.rules
{
    using System;
    using framework.common.validation;

    public abstract class GreaterThanRule<T> : Rule<T>
    {
        private int _lowerLimit;
        private readonly Func<T, int> _getValue;

        protected GreaterThanRule(string name, string validationDescr, string violationDescr, int lowerLimit, Func<T, int> getValue)
            : base(name, validationDescr, violationDescr)
        {
            this._lowerLimit = lowerLimit;

            this._getValue = getValue;
        }

        protected GreaterThanRule(string name, string validationDescr, string violationDescr, Severity severity, int lowerLimit, Func<T, int> getValue)
            : base(name, validationDescr, violationDescr, severity)
        {
            this._lowerLimit = lowerLimit;

            this._getValue = getValue;
        }

        public bool EqualsAllowed { get; set; }

        /// <summary>
        /// With limit 18, a value of 19 passes and 17 fails, while 18 passes only when
        /// EqualsAllowed is true.
        /// </summary>
        protected override bool IsValid(T objectToValidate)
        {
            int valueToCheck = this._getValue(objectToValidate);
            return valueToCheck > _lowerLimit || (valueToCheck == _lowerLimit && this.EqualsAllowed);
        }

        protected override object CurrentValue(T objectToValidate)
        {
            return this._getValue(objectToValidate);
        }

        public override bool HasIntLimit => true;

        public override void SetIntLimit(int i) => this._lowerLimit = i;
        
        public override int? GetIntLimit() => this._lowerLimit;
    }
}
