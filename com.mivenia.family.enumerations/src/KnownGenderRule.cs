/*
 * A validation rule that passes only when the property holds a GeschlechtType whose Value is not
 * GeschlechtUnbekannt. Its constructor stores a closure as ValidationMethod, so the getter is
 * called again on each validation rather than once.
 */
using com.mivenia.Family.Enumerations;
using com.mivenia.family.enumerations;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.Family.Enumerations
{
    public class KnownGenderRule : ValidationRule
    {
        /// <summary>
        /// KnownGenderAttribute passes this same name to its base, which links the attribute to
        /// this rule.
        /// </summary>
        public const string KnownGenderValidationRuleName = "KnownGenderValidationRule";

        public KnownGenderRule(string property, string messageTemplate, GetPropertyValueDelegate getter, com.mivenia.framework.common.validation.Severity severity)
            : base(KnownGenderValidationRuleName, property, messageTemplate, severity)
        {
            ValidationMethod = () =>
            {
                return Check(getter);
            };
        }

        private com.mivenia.framework.gui.validation.ValidationMethodResult Check(GetPropertyValueDelegate getter)
        {
            object value = getter();
            // A null value or a non-GeschlechtType value falls back to GeschlechtUnbekannt and so
            // fails. For example, GeschlechtWeiblich passes, while a fresh GeschlechtType fails.
            if (((value as GeschlechtType)?.Value ?? GeschlechtType.Geschlecht.GeschlechtUnbekannt) != GeschlechtType.Geschlecht.GeschlechtUnbekannt)
            {
                return com.mivenia.framework.gui.validation.ValidationMethodResult.Ok;
            }
            return new com.mivenia.framework.gui.validation.ValidationMethodResult(false);
        }
    }
}
