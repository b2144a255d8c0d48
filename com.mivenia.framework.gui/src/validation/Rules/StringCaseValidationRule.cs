/*
 * Checks the case of a string's first character. The message template holds two variants separated
 * by '~'. The first is kept when uppercase is required and the second when lowercase is required,
 * and the chosen variant replaces MessageTemplate and is also passed to the validation method.
 */
using System;

using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
    public class StringCaseValidationRule : ValidationRule
    {
        public const string StringCaseValidationRuleName = "StringCaseValidationRule";

        public StringCaseValidationRule( string property, 
                                         string messageTemplate, 
                                         GetPropertyValueDelegate getter, 
                                         bool needsUppercase, 
                                         Severity severity )
            : base( StringCaseValidationRuleName, property, messageTemplate, severity)
        {
            string[] msgTmpl = messageTemplate.Split('~');
            MessageTemplate = needsUppercase ? msgTmpl[0] : msgTmpl[1];
            ValidationMethod = () => { return ValidationMethods.StringCaseValidation( getter(), needsUppercase, MessageTemplate ); };
        }
    }
}
