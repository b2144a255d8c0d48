/*
 * A failed validation as shown to the user: rule name, formatted message, severity, mandatory flag
 * and an optional index list. Create builds one from a ValidationMethodResult and returns null on
 * success, so callers add only non-null results. Lists of results can be flattened into one string
 * and parsed back. Static helpers search a list by severity, mandatory flag or rule name.
 */
using System;
using System.Collections.Generic;

using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation
{
    public class ValidationResult
    {
        /// <summary>
        /// '::' separates the four fields of one result, and '||' separates results in the
        /// flattened string. ConvertFromString splits on these same constants.
        /// </summary>
        private const string ValidationResultPartsSeparator = "::";
        private const string ValidationResultsSeparator = "||";

        #region Constructors

        private static readonly object[] EmptyArray = new object[0];

        private ValidationResult()
        {
        }

        /// <summary>
        /// A method result with its own template is formatted with its parameters alone. Otherwise
        /// the rule's template receives the property as {0}, followed by the method's parameters.
        /// Example: RangeValidation returning ("1", "10") for "Age" formats the template with
        /// {"Age", "1", "10"}.
        /// </summary>
        private ValidationResult(ValidationMethodResult validationMethodResult, string ruleName, string property, string messageTemplate, Severity severity)
        {
            Severity = severity;
            ValidationRuleName = ruleName;
            if(validationMethodResult.MessageTemplate != null)
            {
                Message = FormatMessage(validationMethodResult.MessageTemplate, validationMethodResult.ValidationParams);
            }
            else
            {
                object[] p = new object[(validationMethodResult.ValidationParams != null ? validationMethodResult.ValidationParams.Length : 0) + 1];
                p[0] = property;
                if(validationMethodResult.ValidationParams != null)
                {
                    validationMethodResult.ValidationParams.CopyTo(p, 1);
                }
                Message = FormatMessage(messageTemplate, p);
            }
        }

        /// <summary>
        /// When template and arguments do not match, String.Format throws FormatException. The raw
        /// template is then returned with each argument appended after ", ", and a null argument
        /// adds only the separator. Example: "{0} {3}" with {"Age", 5} yields "{0} {3}, Age, 5".
        /// </summary>
        private static string FormatMessage(string messageTemplate, object[] parms)
        {
            string result;
            try {
                result = String.Format(messageTemplate, parms ?? EmptyArray);
            }
            catch (FormatException)
            {
                result = messageTemplate;
                foreach(object p in parms ?? EmptyArray) {
                    result += ", " + (p != null ? p.ToString() : null);
                }
            }
            return result;
        }

        #endregion Constructors

        public static ValidationResult Create(ValidationMethodResult validationMethodResult, string ruleName, string property, string messageTemplate, Severity severity, bool mandatory)
        {
            // Success yields null. On failure, the mandatory flag and the method's index list are
            // copied onto the new result.
            return validationMethodResult.ValidationSuccess ? null : new ValidationResult(validationMethodResult, ruleName, property, messageTemplate, severity) {MandatoryValidation = mandatory, IndexList = validationMethodResult.IndexList };
        }

        public string Message { get; set; }

        public Severity Severity { get; set; }

        public bool MandatoryValidation { get; set; }

        public string ValidationRuleName { get; set; }

        public List<int> IndexList { get; set; }

        /// <summary>
        /// Fields are written in the order ConvertFromString reads them: rule name, message,
        /// severity and mandatory flag. IndexList is not written.
        /// </summary>
        public override string ToString()
        {
            return ValidationRuleName + ValidationResultPartsSeparator + Message
                   + ValidationResultPartsSeparator + Severity.ToString() + ValidationResultPartsSeparator
                   + MandatoryValidation.ToString();
        }

        public static string ConvertToString(IList<ValidationResult> validationResults)
        {
            // Null and empty lists both give null, not an empty string, and ConvertFromString
            // turns either back into an empty list.
            if( validationResults == null || validationResults.Count == 0 ) {
                return null;
            } else {
                string s = "";
                for( int i = 0; i < validationResults.Count; i++ ) {
                    s += validationResults[i].ToString();
                    if( i != validationResults.Count - 1 ) {
                        s += ValidationResultsSeparator;
                    }
                }
                return s;
            }
        }

        public static IList<ValidationResult> ConvertFromString(string s)
        {
            if( string.IsNullOrEmpty( s ) ) {
                return new List<ValidationResult>();
            } else {
                // Each entry must split into at least four parts in ToString order. Severity and
                // the mandatory flag are parsed back through Converter, and IndexList stays null
                // in the rebuilt results.
                string[] validationResults = s.Split( new[] { ValidationResultsSeparator }, StringSplitOptions.None );
                IList<ValidationResult> list = new List<ValidationResult>( validationResults.Length );
                foreach( string validationResult in validationResults ) {
                    string[] parts = validationResult.Split( new[] { ValidationResultPartsSeparator }, StringSplitOptions.None );

                    string ruleName = parts[0];
                    string message = parts[1];
                    string severityString = parts[2];
                    string mandatoryString = parts[3];

                    Severity severity = Converter.ConvertFrom<Severity>( severityString );
                    bool mandatory = Converter.ConvertFrom<bool>( mandatoryString );

                    ValidationResult validationResult1 = new ValidationResult {
                                                                                  ValidationRuleName = ruleName,
                                                                                  Message = message,
                                                                                  Severity = severity,
                                                                                  MandatoryValidation = mandatory
                                                                              };
                    list.Add( validationResult1 );
                }
                return list;
            }
        }

        public static bool HasValidationErrors(IList<ValidationResult> validationResults)
        {
            bool hasErrors = false;
            // Stops at the first result with Severity.Error. An empty list gives false.
            foreach(ValidationResult result in validationResults)
            {
                if(result.Severity == Severity.Error)
                {
                    hasErrors = true;
                    break;
                }
            }
            return hasErrors;
        }

        public static bool HasValidationErrors(IList<ValidationResult> validationResults, string validationRuleName)
        {
            bool hasErrors = false;
            foreach (ValidationResult result in validationResults)
            {
                if (result.Severity == Severity.Error && result.ValidationRuleName == validationRuleName)
                {
                    hasErrors = true;
                    break;
                }
            }
            return hasErrors;
        }

        public static bool HasValidationWarnings(IList<ValidationResult> validationResults)
        {
            bool hasWarnings = false;
            foreach (ValidationResult result in validationResults)
            {
                if (result.Severity == Severity.Warning)
                {
                    hasWarnings = true;
                    break;
                }
            }
            return hasWarnings;
        }

        public static bool HasValidationWarnings(IList<ValidationResult> validationResults, string validationRuleName)
        {
            bool hasWarnings = false;
            foreach (ValidationResult result in validationResults)
            {
                if (result.Severity == Severity.Warning && result.ValidationRuleName == validationRuleName)
                {
                    hasWarnings = true;
                    break;
                }
            }
            return hasWarnings;
        }

        /// <summary>
        /// Only the MandatoryValidation flag is checked, so a mandatory result of any severity
        /// counts.
        /// </summary>
        public static bool HasMandatoryValidation(IList<ValidationResult> validationResults)
        {
            bool hasErrors = false;
            foreach (ValidationResult result in validationResults)
            {
                if (result.MandatoryValidation)
                {
                    hasErrors = true;
                    break;
                }
            }
            return hasErrors;
        }

        /// <summary>
        /// Keeps the original order and matches rule names exactly and case-sensitively.
        /// </summary>
        public static IList<ValidationResult> GetValidationResultsForRuleName(IList<ValidationResult> results, string ruleName)
        {
            IList<ValidationResult> resultsForRuleName = new List<ValidationResult>();
            foreach(ValidationResult result in results)
            {
                if(result.ValidationRuleName == ruleName)
                {
                    resultsForRuleName.Add(result);
                }
            }
            return resultsForRuleName;
        }

        /// <summary>
        /// Determines whether two result are equal (are about the same result by checking properties message severity and mandatory)
        /// </summary>
        /// <param name="obj">The result to compare</param>
        /// <returns>True if the results are equal, false otherwise</returns>
        public override bool Equals(object obj)
        {
            ValidationResult vr = obj as ValidationResult;
            // Equality ignores ValidationRuleName and IndexList, so equal messages, severities and
            // mandatory flags coming from different rules count as equal.
            return vr != null ? (Message == vr.Message && Severity == vr.Severity && MandatoryValidation == vr.MandatoryValidation) : (obj == null);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
