/*
 * Records one rule violation: the object, the rule and the value that failed. Severity,
 * Description and Rulename are read from the rule on each access, so later changes to the rule,
 * such as a new limit or severity, show up in entries already created.
 */
namespace com.mivenia.family.businessobjects.status
{
    using framework.common.validation;
    using interfaces;
    using rules.interfaces;

    public class ObjectStatus<T> : IObjectStatus<T>
    {
        private readonly IRule<T> _rule;
        private readonly object _memberToCheck;
        private readonly T _object;

        public ObjectStatus(T obj, IRule<T> rule, object memberToCheck)
        {
            this._rule = rule;
            this._memberToCheck = memberToCheck;
            this._object = obj;
        }

        public Severity Severity => this._rule.Severity;

        public string Description => this._rule.ValidationDescr;

        public T Object => this._object;

        public IRule<T> Rule => this._rule;

        public object MemberToCheck => this._memberToCheck;

        public string Rulename => this._rule.Name;
    }
}
