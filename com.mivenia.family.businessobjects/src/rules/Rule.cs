/*
 * Common base for validation rules over objects of type T. Validate asks the subclass's IsValid,
 * and on failure records a status through the supplied facility, holding the object, the rule and
 * its CurrentValue. A rule's description is built on each read from a localized text looked up by
 * resource key, the severity label and the subclass's int limit.
 */
namespace com.mivenia.family.businessobjects.rules
{
    using framework.common;
    using framework.common.services.interfaces;
    using framework.common.validation;
    using businessobjects.interfaces;
    using interfaces;
    using System;

    public abstract class Rule<T> : IRule<T>, IRuleData
    {
        /// <summary>
        /// Static field of a generic class, so it is set once per closed type T by the static
        /// constructor, from the application's root services, when that rule type is first used.
        /// </summary>
        protected static readonly IResourceManager ResourceManager;
        /// <summary>
        /// Holds the resource key passed as validationDescr, not the text shown to users.
        /// </summary>
        private string _shouldDescr;

        protected abstract bool IsValid(T objectToValidate);
        protected abstract object CurrentValue(T objectToValidate);

        public abstract bool HasIntLimit { get; }
        public abstract void SetIntLimit(int i);
        public abstract int? GetIntLimit();

        public abstract bool HasCounterObject { get; }
        public abstract T CounterObject(T thisObject);

        static Rule()
        {
            IResourceManager ressourcen = Application.Instanz.GetRootService<IResourceManager>();

            ResourceManager = ressourcen;
        }

        /// <summary>
        /// Defaults to severity Error and an enabled rule.
        /// </summary>
        protected Rule(string name, string validationDescr, string violationDescr)
            : this(name, validationDescr, violationDescr, Severity.Error, true)
        {
        }

        protected Rule(string name, string validationDescr, string violationDescr, Severity severity)
            : this(name, validationDescr, violationDescr, severity, true)
        {
        }

        protected Rule(string name, string validationDescr, string violationDescr, Severity severity, bool enabled)
        { 
            this.Name = name;
            this.ValidationDescr = validationDescr;
            this.ViolationDescr = violationDescr;
            this.Enabled = enabled;

            this.Severity = severity;
        }

        public string ValidationDescr
        {
            // For a Warning rule with limit 50, the looked-up text is formatted with the warning
            // label as {0} and 50 as {1}. Rules whose GetIntLimit returns null leave {1} empty,
            // and a Severity value outside the four cases throws.
            get
            {
                string severity;
                switch (this.Severity)
                {
                    case Severity.None:
                        severity = ResourceManager.GetLabel("nichts");
                        break;
                    case Severity.Info:
                        severity = ResourceManager.GetLabel("eine_information");
                        break;
                    case Severity.Warning:
                        severity = ResourceManager.GetLabel("eine_warnung");
                        break;
                    case Severity.Error:
                        severity = ResourceManager.GetLabel("einen_fehler");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return string.Format(ResourceManager.GetLabel(this._shouldDescr), severity, GetIntLimit());
            }
            private set => this._shouldDescr = value;
        }

        public string ViolationDescr { get; private set; }

        public bool Enabled { get; set; }

        public string Name { get; set; }

        public Severity Severity { get; set; }

        public void Validate(IBusinessobjectStatusFacility<T> bosf, T objectToValidate)
        {
            // Disabled rules and rules with severity None never add a status, whatever IsValid
            // would return.
            if (!this.Enabled || this.Severity == Severity.None)
                return;

            if (IsValid(objectToValidate)) return;

            bosf.AddState(
                obj: objectToValidate,
                rule: this,
                memberToCheck: CurrentValue(objectToValidate)
            );
        }
    }
}
