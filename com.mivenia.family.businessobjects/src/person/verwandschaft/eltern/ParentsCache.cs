/*
 * Caches each person's parent relationships while the scope returned by Activate is open. The flag
 * and the dictionary are static and shared, so disposing any scope turns caching off and empties
 * the cache for everyone. Adding a parent relationship to a person drops that person's entry, so
 * the next Get reads it again.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using System;
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.verwandschaft.eltern
{
    public class ParentsCache : IDisposable
    {
        static bool _active = false;
        readonly static IDictionary<IPersonData, List<Relationship>> Cached;

        static ParentsCache()
        {
            Cached = new Dictionary<IPersonData, List<Relationship>>();
            Person.RelationshipAdded += Person_RelationshipAdded;
        }

        static void Person_RelationshipAdded(IPerson person, Relationship relationship)
        {
            if (relationship.Role is Eltern)
                Cached.Remove(person);
        }

        public static IDisposable Activate()
        {
            _active = true;
            return new ParentsCache();
        }

        public void Dispose()
        {
            _active = false;
            Cached.Clear();
        }

        /// <summary>
        /// With caching off, every call reads ego.Eltern again and stores nothing.
        /// </summary>
        public static List<Relationship> Get(IPersonData ego)
        {
            List<Relationship> parents;
            if (!_active || !Cached.TryGetValue(ego, out parents))
            {
                parents = ego.Eltern;
                if (_active)
                    Cached[ego] = parents;
            }
            return parents;
        }
    }
}
