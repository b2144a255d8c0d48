using System;

using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class LesserThanValidationRule : ValidationRule
    {
        public const string LesserThanValidationRuleName = "LesserThanValidationRule";

        public LesserThanValidationRule( string property, string messageTemplate,
                                         GetPropertyValueDelegate getter, GetPropertyValueDelegate greaterGetter, bool allowEquality, Severity severity )
            : base( LesserThanValidationRuleName, property, messageTemplate, severity )
        {
            ValidationMethod = () =>
            {
                    double lst = Convert.ToDouble(getter());
                    double grt = Convert.ToDouble(greaterGetter());
                    // Success means the property's value is at most the greater value, or strictly
                    // below it when equality is not allowed.
                    return ValidationMethods.ValueCompareValidation(lst, grt, allowEquality);
            };
        }
    }
}
