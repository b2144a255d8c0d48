/*
 * Validates an object either through its own IValidatable implementation or, when it has none, by
 * reflecting over its type for properties marked with ValidationAttribute and methods marked with
 * ValidationMethodAttribute. The reflection result for each Type is built once into a TypeMetaData
 * and cached in a shared dictionary guarded by a lock, so later calls only run the stored rules.
 * Each call fills a new list with failed ValidationResult objects, and passing rules add nothing.
 * Rules supplied through IExternalValidationAcceptor run after the reflected ones and are filtered
 * by property name when a single property is validated.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using com.mivenia.framework.common.validation;

using com.mivenia.framework.gui.validation.Interfaces;
using com.mivenia.framework.gui.validation.Rules;
using com.mivenia.framework.gui.validation.attributes;

namespace com.mivenia.framework.gui.validation {
    /// <summary>
    /// Provides the validation for attributed classes.
    /// </summary>
    public static class ObjectValidation {
        /// <summary>
        /// Validates the given instance and returns if its valid. 
        /// </summary>
        /// <param name="instance">The instance to validate</param>
        /// <returns>Validation results of the specified object..</returns> 
        public static IList<ValidationResult> Validate(object instance) {
            IValidatable toValidate;
            // An IValidatable instance fully replaces the reflection path, so neither cached
            // metadata nor external rules are consulted for it.
            if((toValidate = instance as IValidatable) != null) {
                return toValidate.Validate();
            }
            return ValidateInternal(instance);
        }

        /// <summary>
        /// Validates the given instance and returns if its valid. 
        /// </summary>
        /// <param name="instance">The instance to validate</param>
        /// <param name="propertyName">The property of the instance to validate</param>
        /// <returns>Validation results of the specified object..</returns> 
        public static IList<ValidationResult> Validate(object instance, string propertyName) {
            // Passes String.Empty, not null, as the member name. On the reflection path, attribute
            // rules still run, but validation methods and external rules are included only when
            // their member property equals the empty string. A null member name would include all
            // of them.
            return Validate(instance, propertyName, String.Empty);
        }

        /// <summary>
        /// Validates the given instance and returns if its valid. 
        /// </summary>
        /// <param name="instance">The instance to validate</param>
        /// <param name="propertyName">The property of the instance to validate</param>
        /// <param name="memberPropertyName">name of validated property</param>
        /// <returns>Validation results of the specified object..</returns> 
        public static IList<ValidationResult> Validate(object instance, string propertyName, string memberPropertyName) {
            IValidatable toValidate;
            if((toValidate = instance as IValidatable) != null) {
                return toValidate.Validate(propertyName, memberPropertyName);
            }
            return ValidateInternal(instance, propertyName, memberPropertyName);
        }

        /// <summary>
        /// Whole-object path, where a null instance yields an empty list. Every property that has
        /// attributes or is named by a validation method is checked with a null member name, so all
        /// of its attribute rules and methods run. Every external rule then runs without filtering.
        /// </summary>
        private static IList<ValidationResult> ValidateInternal(object instance) {
            List<ValidationResult> results = new List<ValidationResult>();
            if(instance != null) {
                TypeMetaData metaData = GetTypeMetaData(instance.GetType());
                foreach(PropertyMetaData propertyMetaData in metaData.GetAllProperties()) {
                    propertyMetaData.Validate(instance, null, results);
                }

                // External results are appended after the reflected ones, which keeps that order
                // in the list. A null rule list counts as no rules.
                IExternalValidationAcceptor externalValidationAcceptor = instance as IExternalValidationAcceptor;
                if (externalValidationAcceptor != null) {
                    IList<ValidationRule> rules = externalValidationAcceptor.GetExternalValidationRules();
                    if (rules != null) {
                        foreach (ValidationRule rule in rules) {
                            ValidationResult result = rule.Validate();
                            if (result != null) {
                                results.Add(result);
                            }
                        }
                    }
                }

            }
            return results;
        }

        /// <summary>
        /// Single-property path, where a null instance or a null or empty property name gives an
        /// empty list. A property without reflected metadata is not an error, and only external
        /// rules can then report on it.
        /// </summary>
        private static IList<ValidationResult> ValidateInternal(object instance, string propertyName, string memberPropertyName) {
            List<ValidationResult> results = new List<ValidationResult>();
            if (instance != null && propertyName != null && !String.IsNullOrEmpty(propertyName)) {
                TypeMetaData metaData = GetTypeMetaData(instance.GetType());
                PropertyMetaData propertyMetaData = metaData.GetProperty(propertyName);
                if (propertyMetaData != null) {
                    propertyMetaData.Validate(instance, memberPropertyName, results);
                }

                IExternalValidationAcceptor externalValidationAcceptor = instance as IExternalValidationAcceptor;
                if (externalValidationAcceptor != null) {
                    IList<ValidationRule> rules = externalValidationAcceptor.GetExternalValidationRules();
                    if (rules != null) {
                        foreach (ValidationRule rule in rules) {
                            // An external rule counts only when its Property matches exactly. A
                            // null memberPropertyName then admits every such rule; otherwise only
                            // rules whose MemberProperty is equal. Example: for "Age" with a null
                            // member name, each rule whose Property is "Age" runs, whatever its
                            // MemberProperty is.
                            if (rule.Property == propertyName) {
                                if ((memberPropertyName == null) || (rule.MemberProperty == memberPropertyName)) {
                                    ValidationResult result = rule.Validate();
                                    if (result != null) {
                                        results.Add(result);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            return results;
        }

        #region Meta Data

        /// <summary>
        /// Guards CachedMetaData, a plain Dictionary shared across threads, for both the lookup and
        /// the insert.
        /// </summary>
        private static readonly object Lock = new object();
        private static readonly Dictionary<Type, TypeMetaData> CachedMetaData = new Dictionary<Type, TypeMetaData>();

        /// <summary>
        /// Rules for one property: attribute rules taken from the property itself, plus method
        /// rules from each validation method that lists the property.
        /// </summary>
        private class PropertyMetaData {
            private readonly PropertyInfo _property;
            private readonly List<ValidationAttribute> _validationAttributes;
            private readonly List<MethodMetaData> _validationMethods;

            public PropertyMetaData(PropertyInfo pi) {
                _property = pi;
                _validationAttributes = new List<ValidationAttribute>();
                _validationMethods = new List<MethodMetaData>();
            }

            public void Add(ValidationAttribute attr) {
                _validationAttributes.Add(attr);
            }

            public void Add(MethodMetaData method) {
                _validationMethods.Add(method);
            }

            /// <summary>
            /// Attribute rules run only when no member is targeted, meaning null or empty. Method
            /// rules run for a null member name, or when the method's attribute names exactly this
            /// member. Each attribute is asked for a rule bound to this instance on every call.
            /// </summary>
            public void Validate(object instance, string memberPropertyName, IList<ValidationResult> results) {
                if (String.IsNullOrEmpty(memberPropertyName)) {
                    foreach (ValidationAttribute attr in _validationAttributes) {
                        ValidationRule rule = attr.CreateValidationRule(instance, _property);
                        ValidationResult result = rule.Validate();
                        if (result != null) {
                            results.Add(result);
                        }
                    }
                }

                foreach (MethodMetaData method in _validationMethods) {
                    if ((memberPropertyName == null) || (method.MemberPropertyName == memberPropertyName)) {
                        method.Validate(instance, _property, results);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a method with one of its ValidationMethodAttribute instances. The same object is
        /// added to every property that the attribute lists.
        /// </summary>
        private class MethodMetaData {
            private readonly MethodInfo _method;
            private readonly ValidationMethodAttribute _attr;

            public string MemberPropertyName {
                get { return _attr.MemberPropertyName; }
            }

            public MethodMetaData(MethodInfo mi, ValidationMethodAttribute attr) {
                _method = mi;
                _attr = attr;
            }

            /// <summary>
            /// Binds the method to the instance on every run, so the method must match
            /// ValidationMethodDelegate or CreateDelegate throws. The result is reported under the
            /// property being validated, so a method listed for two properties yields one result
            /// per property in a whole-object run.
            /// </summary>
            public void Validate(object instance, PropertyInfo property, IList<ValidationResult> results) {
                Rules.ValidationMethodDelegate del =
                    (Rules.ValidationMethodDelegate)
                    Delegate.CreateDelegate(typeof(Rules.ValidationMethodDelegate), instance, _method);
                ValidationRule rule = new ValidationRule(_attr.ValidationRuleName, property.Name, _attr.MessageTemplate, del, _attr.Severity, _attr.Mandatory);
                ValidationResult result = rule.Validate();
                if (result != null) {
                    results.Add(result);
                }
            }
        }

        /// <summary>
        /// Built once per type from its public properties and public methods, and only read
        /// afterwards. This lets GetTypeMetaData return it outside the lock.
        /// </summary>
        private class TypeMetaData {
            private readonly Dictionary<string, PropertyMetaData> _properties = new Dictionary<string, PropertyMetaData>();

            public PropertyMetaData GetProperty(string propertyName) {
                PropertyMetaData propertyMetaData;
                // Returns null for a property that has neither validation attributes nor a method
                // naming it.
                _properties.TryGetValue(propertyName, out propertyMetaData);
                return propertyMetaData;
            }

            public IEnumerable<PropertyMetaData> GetAllProperties() {
                return _properties.Values;
            }

            public TypeMetaData(Type objectType) {
                // First pass: only properties that carry at least one ValidationAttribute,
                // inherited ones included, get an entry.
                PropertyInfo[] properties = objectType.GetProperties();
                foreach (PropertyInfo propertyInfo in properties) {
                    object[] propertyAttributes = propertyInfo.GetCustomAttributes(typeof(ValidationAttribute), true);
                    if (propertyAttributes.Length > 0) {
                        PropertyMetaData propertyMetaData = new PropertyMetaData(propertyInfo);
                        _properties.Add(propertyInfo.Name, propertyMetaData);

                        foreach (ValidationAttribute attr in propertyAttributes) {
                            propertyMetaData.Add(attr);
                        }
                    }
                }

                // Methods are scanned after properties so that a method can attach to an entry
                // created above. A property named only by a method gets a new entry that has no
                // attribute rules.
                MethodInfo[] methods = objectType.GetMethods();
                foreach (MethodInfo methodInfo in methods) {
                    object[] methodAttributes = methodInfo.GetCustomAttributes(typeof(ValidationMethodAttribute), true);
                    if (methodAttributes.Length > 0) {
                        // Each attribute becomes its own MethodMetaData, so a method with two
                        // attributes runs twice for each matching property.
                        foreach (ValidationMethodAttribute attr in methodAttributes) {
                            MethodMetaData methodMetaData = new MethodMetaData(methodInfo, attr);
                            foreach (string propertyName in attr.PropertiesToValidate) {
                                PropertyMetaData propertyMetaData;
                                if (!_properties.TryGetValue(propertyName, out propertyMetaData)) {
                                    propertyMetaData = new PropertyMetaData(objectType.GetProperty(propertyName));
                                    _properties.Add(propertyName, propertyMetaData);
                                }

                                propertyMetaData.Add(methodMetaData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Construction happens inside the lock, so reflection over a type runs once even when
        /// several threads validate it first at the same time.
        /// </summary>
        private static TypeMetaData GetTypeMetaData(Type objectType) {
            TypeMetaData typeMetaData;
            lock (Lock) {
                if (!CachedMetaData.TryGetValue(objectType, out typeMetaData)) {
                    typeMetaData = new TypeMetaData(objectType);
                    CachedMetaData.Add(objectType, typeMetaData);
                }
            }
            return typeMetaData;
        }
        #endregion

    }
}
