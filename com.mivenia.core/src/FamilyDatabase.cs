/*
 * Holds an in-memory family tree: persons and locations keyed by integer id, plus relationship
 * rows loaded lazily through a supplied reader delegate. Persons keep case-insensitive,
 * multi-valued attributes and raw event and residence rows. Locations keep case-insensitive
 * single-valued attributes, image text chunks and a raw coordinate array. RestoreCoordinates turns
 * that array into either a precise coordinate or an approximated range on a Location object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.core
{
    public sealed class FamilyDatabase
    {
        public readonly Dictionary<int, FamilyDatabasePerson> Persons =
            new Dictionary<int, FamilyDatabasePerson>();

        public readonly Dictionary<int, FamilyDatabaseLocation> Locations =
            new Dictionary<int, FamilyDatabaseLocation>();

        public readonly List<string[]> Relationships = new List<string[]>();

        /// <summary>
        /// Assigned from within the assembly; ReadRelationships calls it at most once per
        /// assignment.
        /// </summary>
        internal Func<List<string[]>> RelationshipReader;

        /// <summary>
        /// The reader runs before Clear, so if it throws, the previous rows and the reader are kept
        /// and a later call retries. After a successful read the reader is dropped, so further
        /// calls do nothing until a new reader is assigned.
        /// </summary>
        public void ReadRelationships()
        {
            if (RelationshipReader == null)
            {
                return;
            }

            var relationships = RelationshipReader();
            Relationships.Clear();
            Relationships.AddRange(relationships);
            RelationshipReader = null;
        }
    }

    public sealed class FamilyDatabasePerson
    {
        public int Id;
        public string FirstName;
        public string LastName;
        public string Birth;
        public string Death;
        public int Gender;

        /// <summary>
        /// Keys match regardless of case, and one key can carry several values.
        /// </summary>
        public readonly Dictionary<string, List<string>> Attributes =
            new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public readonly List<string[]> Events = new List<string[]>();
        public readonly List<string[]> Residences = new List<string[]>();

        /// <summary>
        /// Returns the first value for the name, or "" when the name is absent, its list is empty
        /// or its first value is null.
        /// </summary>
        public string Attribute(string name) =>
            Attributes.TryGetValue(name, out var values)
                ? values.FirstOrDefault() ?? ""
                : "";
    }

    public sealed class FamilyDatabaseLocation
    {
        public string Name;
        public string[] Coordinates;

        public readonly Dictionary<string, string> Attributes =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public readonly List<string> ImageChunks = new List<string>();

        /// <summary>
        /// Expects exactly seven strings: indices 0-2 for a precise coordinate and 3-6 for a range.
        /// A null array adds nothing; any other length throws FormatException.
        /// </summary>
        public void RestoreCoordinates(com.mivenia.family.businessobjects.location.Location location)
        {
            var coordinateData = Coordinates;
            if (coordinateData == null)
            {
                return;
            }

            if (coordinateData.Length != 7)
            {
                throw new FormatException("Unvollständige Ortskoordinaten.");
            }

            // The range is used only when all four range values are non-blank and at least one
            // parses to non-zero. Otherwise the precise coordinate is added, e.g.
            // [a,b,c,"0","0","0","0"] falls through to the point built from a, b and c.
            if (coordinateData.Skip(3).All(value => !string.IsNullOrWhiteSpace(value)))
            {
                if (coordinateData.Skip(3).Any(value =>
                {
                    // Invariant culture makes '.' the decimal separator, and a non-numeric value
                    // throws FormatException. Any stops at the first non-zero value, so later
                    // values are not parsed here.
                    return double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) != 0.0;
                }))
                {
                    // The range is built from indices 5-6 first, then from 3-4.
                    location.AddApproximatedRange(
                        new com.mivenia.family.businessobjects.location.GeoRange(
                            com.mivenia.family.businessobjects.location.GeoCoordinate.FromStrings(
                                coordinateData[5], coordinateData[6]),
                            com.mivenia.family.businessobjects.location.GeoCoordinate.FromStrings(
                                coordinateData[3], coordinateData[4])));
                    return;
                }
            }

            location.AddPreciseCoordinate(
                com.mivenia.family.businessobjects.location.GeoCoordinate.FromStrings(
                    coordinateData[0], coordinateData[1], coordinateData[2]));
        }
    }
}
