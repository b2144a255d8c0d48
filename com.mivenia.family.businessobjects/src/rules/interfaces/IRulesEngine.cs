/*
 * Business service holding IRule<T> entries addressed by string name, with per-rule and
 * engine-wide enable switches; Add returns a bool.
 */
using System.Collections.Generic;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.rules.interfaces
{
    public interface IRulesEngine<T> : IBusinessService
    {
        bool EngineEnabled { get; set; }

        bool Add(IRule<T> rule);

        void Remove(string name);

        bool Enabled(string name);

        IRule<T> Rule(string name);

        void Enable(string name, bool enabled);

        IEnumerable<IRule<T>> Rules { get; }

        void EnableAll();
    }
}
