using System.Collections.Generic;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.Interfaces
{
    /// <summary>
    /// the interface has to be implemented by the class, that
    /// accepts external validation rules
    /// </summary>
    public interface IExternalValidationAcceptor
    {
        /// <summary>
        /// get a list of all external validation rules, that the class can accept
        /// </summary>
        /// <returns>a list of validation rules that the class can accept</returns>
        IList<ValidationRule> GetExternalValidationRules();

        /// <summary>
        /// sets an external validation rule
        /// </summary>
        /// <param name="rule">the rule</param>
        void SetExternalValidationRule(ValidationRule rule);
    }
}
