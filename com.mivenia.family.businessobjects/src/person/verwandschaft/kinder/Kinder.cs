/*
 * Provides two lookups over a person's Kinder relationships. OwnChildren lazily yields only
 * non-step children. ChildrenCache, while activated, stores each person's Kinder list. Disposing
 * the cache clears it, and adding a child relationship removes that person's entry.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.interfaces;

#pragma warning disable 1591

namespace com.mivenia.family.businessobjects.person.verwandschaft.kinder
{
	public static class Children
	{
		public static IEnumerable<IPerson> OwnChildren(this IPerson person)
		{
			foreach (var rel in person.Kinder)
			{
				var kind = rel.Role as Kind;
				// Relationships whose role is not a Kind are skipped, as are stepchildren.
				if (kind != null && !kind.IstStiefKind)
					yield return rel.Relative;
			}
		}
	}

	public class ChildrenCache : IDisposable
	{
		/// <summary>
		/// Both fields are static, so one activation is shared by every caller, and disposing any
		/// instance deactivates and empties the cache for all of them.
		/// </summary>
		private static bool _active;
		private static readonly IDictionary<IPersonData, List<Relationship>> Cached;

		static ChildrenCache()
		{
			Cached = new Dictionary<IPersonData,List<Relationship>>();
			// The subscription is made in the static constructor, so invalidation starts only once
			// the class is first used.
			Person.RelationshipAdded += Person_RelationshipAdded;
		}

		private static void Person_RelationshipAdded(IPerson person, Relationship relationship)
		{
			if (relationship.Role is Kind)
				Cached.Remove(person);
		}

		public static IDisposable Activate()
		{
			_active = true;
			return new ChildrenCache();
		}

		public void Dispose()
		{
			_active = false;
			Cached.Clear();
		}

		/// <summary>
		/// While inactive, this always reads ego.Kinder and stores nothing. While active, the first
		/// call stores the list itself, and later calls return that same list until it is
		/// invalidated or the cache is disposed.
		/// </summary>
		public static List<Relationship> Get(IPersonData ego)
		{
			List<Relationship> result;
			if (_active && Cached.TryGetValue(ego, out result))
				return result;

			result = ego.Kinder;
			if (_active)
				Cached[ego] = result;

			return result;
		}
	}
}
