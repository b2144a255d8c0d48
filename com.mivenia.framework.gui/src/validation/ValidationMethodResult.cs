/*
 * Outcome of one validation method: a success flag, format arguments and, optionally, its own
 * message template. With a null MessageTemplate, ValidationResult uses the rule's template with
 * the property name prepended to the arguments. A template set here is used as-is, and its
 * arguments stay unchanged.
 */
using System.Collections.Generic;

namespace com.mivenia.framework.gui.validation
{
    public class ValidationMethodResult
    {
        /// <summary>
        /// One shared instance, returned for every success from Verify and from several validation
        /// methods.
        /// </summary>
        public static readonly ValidationMethodResult Ok = new ValidationMethodResult(true);

        public ValidationMethodResult(bool validationSuccess, params object[] validationParams)
        {
            this.ValidationSuccess = validationSuccess;
            this.ValidationParams = validationParams;
            MessageTemplate = null;
        }

        public ValidationMethodResult(string messageTemplate, object[] args)
        {
            ValidationSuccess = false;
            MessageTemplate = messageTemplate;
            ValidationParams = args;
        }


        public bool ValidationSuccess { get; set; }

        public string MessageTemplate { get; private set; }

        public object[] ValidationParams { get; set; }

        public List<int> IndexList { get; set; }

        public static ValidationMethodResult Verify(bool condition, string messageTemplate, params object[] args)
        {
            return condition ? Ok : new ValidationMethodResult(messageTemplate, args);
        }
    }
}
