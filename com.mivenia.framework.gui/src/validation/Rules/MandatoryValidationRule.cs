/*
 * Fails on values that ValidationMethods.MandatoryValidation treats as empty. Validate is
 * overridden so that every failing result from this rule has MandatoryValidation set to true,
 * whatever the base rule produced, which HasMandatoryValidation later detects.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class MandatoryValidationRule : ValidationRule
    {
        public const string MandatoryValidationRuleName = "MandatoryValidationRule";

        public MandatoryValidationRule(string property, string messageTemplate, GetPropertyValueDelegate getter, Severity severity)
            : base(MandatoryValidationRuleName, property, messageTemplate, severity)
        {
            ValidationMethod = ()=>
            {
                return ValidationMethods.MandatoryValidation(getter());
            };
        }

        public override ValidationResult Validate()
        {
            ValidationResult result = base.Validate();
            if (result != null)
            {
                result.MandatoryValidation = true;
            }

            return result;
        }
    }
}
