/*
 * Fails when the getter returns a string whose trimmed length exceeds maxStringLength, with the
 * limit fixed at construction. The message receives, after the property name as {0}, the limit,
 * the untrimmed length and the value as {1} to {3}.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class StringLengthValidationRule : ValidationRule
    {
        public const string StringLengthValidationRuleName = "StringLengthValidationRule";

        public StringLengthValidationRule( string property,
                                           string messageTemplate,
                                           GetPropertyValueDelegate getter,
                                           int maxStringLength,
                                           Severity severity )
            : base( StringLengthValidationRuleName, property, messageTemplate, severity )
        {
            ValidationMethod = () => { return ValidationMethods.StringLengthValidation( getter(), maxStringLength ); };
        }
    }
}
