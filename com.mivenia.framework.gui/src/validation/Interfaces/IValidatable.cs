using System;
using System.Collections.Generic;

namespace com.mivenia.framework.gui.validation.Interfaces
{
    /// <summary>
    /// the interface that represents a class, that has
    /// a validation methods
    /// </summary>
    public interface IValidatable
    {
        /// <summary>
        /// validates all validatable values of the implementing class
        /// </summary>
        IList<ValidationResult> Validate();
        /// <summary>
        /// Validate a specific property.
        /// </summary>
        /// <param name="propertyName">name of the property to be validated</param>
        /// <param name="memberPropertyName">name of the element in the member's member list</param>
        IList<ValidationResult> Validate(String propertyName, String memberPropertyName);
    }
}
