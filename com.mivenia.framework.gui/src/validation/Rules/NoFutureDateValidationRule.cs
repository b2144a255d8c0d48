/*
 * Fails when a date string lies in the future. Only a non-empty string value is examined, and
 * anything else passes. DateInformation turns the string into an approximated date; when it
 * derives none, the value also passes. Otherwise the date must not be later than the local
 * DateTime.Now at the moment of validation.
 */
using System;

using com.mivenia.framework.common.dates;

namespace com.mivenia.framework.gui.validation.rules {
    public class NoFutureDateValidationRule : Rules.ValidationRule {
        public const string NoFutureDateValidationRuleName = "NoFutureDateValidationRule";

        public NoFutureDateValidationRule(string property, string messageTemplate, Rules.GetPropertyValueDelegate getter, common.validation.Severity severity)
            : base(NoFutureDateValidationRuleName, property, messageTemplate, severity)
        {
            ValidationMethod = () => { return NoFutureDateValidation(getter()); };
        }

        public static ValidationMethodResult NoFutureDateValidation(object value)
        {
            string dateString = value as string;
            bool success = true;
            if (!String.IsNullOrEmpty(dateString))
            {
                DateTime? compareDate = new DateInformation(dateString).ApproximatedDate;
                success = (!compareDate.HasValue || compareDate.Value <= DateTime.Now);
            }
            return new ValidationMethodResult(success);
        }


    }
}
