/*
 * A property attribute that sets up the gender check. It passes the rule name, a localized error
 * text and Error severity to its base. On request it stores the instance and property, then builds
 * a KnownGenderRule that reads the property through the base getter.
 */
using com.mivenia.framework.gui.validation;
using com.mivenia.framework.gui.validation.attributes;
using com.mivenia.framework.gui.validation.Rules;
using System;
using System.Reflection;

namespace com.mivenia.Family.Enumerations
{

    [AttributeUsage(AttributeTargets.Property)]
    public class KnownGenderAttribute : ValidationAttribute
    {
        /// <summary>
        /// The error text comes from a static helper because a base-constructor argument cannot
        /// call instance members.
        /// </summary>
        public KnownGenderAttribute() : base(KnownGenderRule.KnownGenderValidationRuleName, CreateErrorText(), com.mivenia.framework.common.validation.Severity.Error) { }

        public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
        {
            Instance = instance;
            PropertyInfo = propertyInfo;
            // The text is looked up again and assigned to MessageTemplate inside the argument, so
            // the attribute and the rule get the same message.
            return new KnownGenderRule(propertyInfo.Name, MessageTemplate = CreateErrorText(), base.PropertyGetter, Severity);
        }

        private static string CreateErrorText()
        {
            return ResourceManager.GetLabel("bitte_geben_sie_das_geschlecht_der_person_an");
        }
    }
}
