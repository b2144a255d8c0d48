/*
 * Filters map entries and their persons by the inclusion switches of a map service. An entry
 * passes when it has no persons or when at least one person passes, and a person passes only if
 * none of the switches that are turned off excludes them.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.extensions
{
    internal static class MapExtensions
    {
        public static IEnumerable<IPerson> Persons(this IMapItem mapItem, IMapService mapService)
        {
            return mapItem.PersonsAffected.Where(p => p.MatchesFilter(mapService));
        }
        
        public static bool MatchesFilter(this IMapItem mapItem, IMapService mapService)
        {
            var person = mapItem.PersonsAffected;
            // The sequence is turned into a list once, unless it already is one, so the empty
            // check and the search do not enumerate it twice.
            var personAsList = person as IList<IPerson> ?? person.ToList();
            if (!personAsList.Any())
            {
                // An entry with no persons is always shown, whatever the switches say.
                return true;
            }
            return personAsList.Any(p => p.MatchesFilter(mapService));
        }

        private static bool MatchesFilter(this IPersonData person, IMapService mapService)
        {
            // An unknown living state (null) is rejected by neither the alive switch nor the dead
            // switch.
            if (!mapService.IncludeAlive)
            {
                if (person.Lebt.HasValue && person.Lebt.Value)
                {
                    return false;
                }
            }
            
            if (!mapService.IncludeDead)
            {
                if (person.Lebt.HasValue && !person.Lebt.Value)
                {
                    return false;
                }
            }

            if (!mapService.IncludeMale)
            {
                if (person.Geschlecht == Gender.Male)
                {
                    return false;
                }
            }

            if (!mapService.IncludeFemale)
            {
                if (person.Geschlecht == Gender.Female)
                {
                    return false;
                }
            }

            if (!mapService.IncludeUnknownGender)
            {
                if (person.Geschlecht == Gender.Unknown)
                {
                    return false;
                }
            }

            // A null age counts as unknown; only this switch rejects it, since the two age checks
            // below need a value.
            if (!mapService.IncludeUnknownAge)
            {
                if (!person.Age.HasValue)
                {
                    return false;
                }
            }

            // Age 18 is the boundary: 17 falls under underage, 18 under adult.
            if (!mapService.IncludeUnderage)
            {
                if (person.Age.HasValue && person.Age.Value < 18)
                {
                    return false;
                }
            }

            if (!mapService.IncludeAdult)
            {
                if (person.Age.HasValue && person.Age.Value >= 18)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
