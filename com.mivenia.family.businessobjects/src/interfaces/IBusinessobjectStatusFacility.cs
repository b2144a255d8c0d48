/*
 * Describes a business service that collects status entries for objects of type T, counts them per
 * severity and offers an event for each count changing. AddState records an object with its rule
 * and checked member. The RemoveState and RemoveStates overloads narrow removal by severity and
 * description, and RemoveAll clears every entry.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.businessobjects.status;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.interfaces
{
    public interface IBusinessobjectStatusFacility<T> : IBusinessService
    {
        event CountErrorsChanged CountErrorsChangedEvent;
        event CountInformationsChanged CountInformationsChangedEvent;
        event CountWarningsChanged CountWarningsChangedEvent;
        int CountErrors { get; }
        int CountWarnings { get; }
        int CountInformations { get; }
        int Count { get; }
        IEnumerable<IObjectStatus<T>> States { get; }
        bool RemoveState(T obj, Severity severity, string description);
        bool RemoveStates(T obj, Severity severity);
        bool RemoveStates(T obj);
        void RemoveAll();
        void AddState(T obj, IRule<T> rule, object memberToCheck);
    }
}
