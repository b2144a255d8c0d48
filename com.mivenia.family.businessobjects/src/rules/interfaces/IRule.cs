/*
 * Validation rule for T that reports into a status facility; an int limit and a counter object are
 * optional, each announced by a Has flag.
 */
using com.mivenia.family.businessobjects.interfaces;

namespace com.mivenia.family.businessobjects.rules.interfaces
{
    public interface IRule<T> : IRuleData
    {
        void Validate(IBusinessobjectStatusFacility<T> bosf, T objectToValidate);

        bool HasIntLimit { get; }

        void SetIntLimit(int i);

        int? GetIntLimit();

        bool HasCounterObject { get; }

        T CounterObject(T thisObject);
    }
}
