/*
 * Wraps ValidationMethods.DirectoryExistenceValidation as a rule: the getter is read at every
 * validation, and its value must name an existing directory.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class DirectoryMustExistValidationRule : ValidationRule
    {
        public const string DirectoryExistenceValidationRuleName = "DirectoryExistenceValidationRule";

        public DirectoryMustExistValidationRule(string property, string messageTemplate, GetPropertyValueDelegate getter, Severity severity)
            : base(DirectoryExistenceValidationRuleName, property, messageTemplate, severity)
        {
            ValidationMethod = ()=>
            {
                return ValidationMethods.DirectoryExistenceValidation(getter());
            };
        }
    }
}
