/*
 * One status entry: the object of type T, the rule that produced it, its severity, rule name,
 * description and checked member.
 */
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.interfaces
{
    public interface IObjectStatus<T>
    {
        IRule<T> Rule { get; }
        Severity Severity { get; }
        string Rulename { get; }
        string Description { get; }
        T Object { get; }
        object MemberToCheck { get; }
    }
}
