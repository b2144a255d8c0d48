/*
 * Delegates to ValidationMethods.RangeValidation with bounds fixed at construction. The getter is
 * read at each validation, and allowBoundaries decides whether a value equal to a bound passes.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class RangeValidationRule : ValidationRule
    {
        public const string RangeValidationRuleName = "RangeValidationRule";

        public RangeValidationRule(string property, string messageTemplate, GetPropertyValueDelegate getter, 
                                   object rangeBegin, object rangeEnd, bool allowBoundaries, Severity severity)
            : base( RangeValidationRuleName, property, messageTemplate, severity)
       {
            ValidationMethod = () => ValidationMethods.RangeValidation(getter(), rangeBegin, rangeEnd, allowBoundaries);
        }
    }
}
