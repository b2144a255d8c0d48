/*
 * Fails unless the getter returns an enumerable with at least one item, so null fails as well. The
 * rule marks itself Mandatory before any validation runs.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class ListNotEmptyValidationRule : ValidationRule
    {
        public const string ListNotEmptyRuleName = "ListNotEmptyValidationRule";

        public ListNotEmptyValidationRule(string property, string messageTemplate, GetPropertyValueDelegate getter, Severity severity)
            : base(ListNotEmptyRuleName, property, messageTemplate, severity)
        {
            Mandatory = true;
            ValidationMethod = () =>
            {
                return ValidationMethods.ListNotEmptyValidation(getter());
            };
        }
    }
}
