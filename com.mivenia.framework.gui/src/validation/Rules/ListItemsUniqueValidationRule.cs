/*
 * Fails when the collection returned by the getter holds items that are equal under object.Equals.
 * A null or non-enumerable value passes, and the duplicates are listed in the message.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class ListItemsUniqueValidationRule : ValidationRule
    {
        public const string ListItemsUniqueRuleName = "ListItemsUniqueValidationRule";

        public ListItemsUniqueValidationRule(string property, string messageTemplate, GetPropertyValueDelegate getter, Severity severity)
            : base(ListItemsUniqueRuleName, property, messageTemplate, severity)
        {
            ValidationMethod = () =>
            {
                return ValidationMethods.ListItemsUniqueValidation(getter());
            };
        }
    }
}
