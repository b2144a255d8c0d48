using System;

using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class GreaterThanValidationRule : ValidationRule
    {
        public const string GreaterThanValidationRuleName = "GreaterThanValidationRule";

        public GreaterThanValidationRule(string property, string messageTemplate,
                                           GetPropertyValueDelegate getter, GetPropertyValueDelegate lesserGetter, bool allowEquality, Severity severity)
            : base(GreaterThanValidationRuleName, property, messageTemplate, severity)
        {
            ValidationMethod = () =>
            {
                    double grt = Convert.ToDouble(getter());
                    double lst = Convert.ToDouble(lesserGetter());
                    // The arguments are swapped so that success means the lesser value is at most
                    // the property's value.
                    return ValidationMethods.ValueCompareValidation(lst, grt, allowEquality);
            };
        }
    }
}
