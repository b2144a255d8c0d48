/*
 * Mirror of the lower-limit rule: passes when an int read from the object lies below an upper
 * limit, or on it when EqualsAllowed is set. The selector runs once for the check and again in
 * CurrentValue when the check fails, so it should give the same result both times. The limit can
 * be changed through SetIntLimit and is the number shown in the rule's description.
 */
namespace com.mivenia.family.businessobjects.rules
{
    using System;
    using framework.common.validation;

    public abstract class LesserThanRule<T> : Rule<T>
    {
        private int _upperLimit;
        private readonly Func<T, int> _getValue;

        protected LesserThanRule(string name, string validationDescr, string violationDescr, int upperLimit, Func<T, int> getValue)
            : base(name, validationDescr, violationDescr)
        {
            this._upperLimit = upperLimit;

            this._getValue = getValue;
        }

        protected LesserThanRule(string name, string validationDescr, string violationDescr, Severity severity, int upperLimit, Func<T, int> getValue)
            : base(name, validationDescr, violationDescr, severity)
        {
            this._upperLimit = upperLimit;

            this._getValue = getValue;
        }

        /// <summary>
        /// Only this overload can create the rule disabled; the other two chain to base
        /// constructors that pass enabled as true.
        /// </summary>
        protected LesserThanRule(string name, string validationDescr, string violationDescr, Severity severity, bool enabled, int upperLimit, Func<T, int> getValue)
            : base(name, validationDescr, violationDescr, severity, enabled)
        {
            this._upperLimit = upperLimit;

            this._getValue = getValue;
        }

        public bool EqualsAllowed { get; set; }

        /// <summary>
        /// With limit 50 and EqualsAllowed true, a value of 50 passes and 51 fails.
        /// </summary>
        protected override bool IsValid(T objectToValidate)
        {
            int valueToCheck = this._getValue(objectToValidate);
            return valueToCheck < _upperLimit || (valueToCheck == _upperLimit && this.EqualsAllowed);
        }

        protected override object CurrentValue(T objectToValidate)
        {
            return this._getValue(objectToValidate);
        }


        public override bool HasIntLimit => true;

        public override void SetIntLimit(int i) => this._upperLimit = i;
        
        public override int? GetIntLimit() => this._upperLimit;
    }
}
