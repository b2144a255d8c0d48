/*
 * Keeps rules for type T keyed by name and lets callers add, remove, find and switch them on or
 * off. The engine-wide EngineEnabled switch only changes what Enabled(name) reports; the rules'
 * own Enabled flags stay as they are.
 */
namespace com.mivenia.family.businessobjects.rules
{
    using System.Collections.Generic;
    using framework.common;
    using framework.common.services.interfaces;
    using interfaces;

    public class RulesEngine<T> : IRulesEngine<T>, IBusinessService, IApplicationService
    {
        readonly Dictionary<string, IRule<T>> _mapRules = new Dictionary<string, IRule<T>>();

	    public RulesEngine()
		{
            this.EngineEnabled = true;
		}

        private bool Contains(string name)
        {
            Assert.AssertNotNullOrEmpty(name, "name");

            return this.Find(name) != null;
        }

        /// <summary>
        /// Compares each key with ordinal string equality, so names are case-sensitive; returns
        /// null when no rule has the name.
        /// </summary>
        private IRule<T> Find(string name)
        {
            Assert.AssertNotNullOrEmpty(name, "name");

            foreach (string key in this._mapRules.Keys)
                if (key == name)
                    return this._mapRules[key];

            return null;
        }


        public bool EngineEnabled { get; set; }

        /// <summary>
        /// Returns false and keeps the existing rule when the name is already taken. The
        /// ValidationDescr assertion reads the formatted, localized description, so the resource
        /// lookup and formatting run during Add.
        /// </summary>
        public bool Add(IRule<T> rule)
        {
            Assert.AssertNotNull(rule, "rule");
            Assert.AssertNotNullOrEmpty(rule.Name, "name");
            Assert.AssertNotNullOrEmpty(rule.ValidationDescr, "description");

            if (!this.Contains(rule.Name))
            {
                this._mapRules[rule.Name] = rule;
                return true;
            }

            return false;
        }

        public void Remove(string name)
        {
            Assert.AssertNotNullOrEmpty(name, "name");

            while (this.Contains(name))
                this._mapRules.Remove(Find(name).Name);
        }

        /// <summary>
        /// False when the engine is switched off, when no rule has the name, or when that rule is
        /// disabled.
        /// </summary>
        public bool Enabled(string name)
        {
            Assert.AssertNotNullOrEmpty(name, "name");

            if (!this.EngineEnabled)
                return false;

            IRule<T> r = Find(name);
            return r != null && r.Enabled;
        }

        public IRule<T> Rule(string name)
        {
            Assert.AssertNotNullOrEmpty(name, "name");
            return Find(name);
        }

        public void Enable(string name, bool enabled)
        {
            Assert.AssertNotNullOrEmpty(name, "name");

            IRule<T> r = Find(name);
            Assert.AssertNotNull(r, "r");

            if (r != null)
                r.Enabled = enabled;
        }

        public void EnableAll()
        {
            foreach (IRule<T> r in this._mapRules.Values)
	            r.Enabled = true;
        }

        /// <summary>
        /// Yields lazily from the dictionary, so adding or removing rules while a caller enumerates
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerable<IRule<T>> Rules
        {
            get
            {
                foreach (IRule<T> r in this._mapRules.Values)
	                yield return r;
            }
        }
    }
}
