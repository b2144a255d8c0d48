using System;
using System.Globalization;
using System.Text;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
    /// <summary>
    /// Identifier for resource per definition in access mapping file.
    /// </summary>
    public class ResourceIdentifier
    {
        /// <summary>
        /// Per-class logger; every public member opens a tracer scope on it so entry and exit are
        /// traced.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ResourceIdentifier));

        /// <summary>
        /// Dotted segments in order, e.g. "sales.order.*" holds three items. Fixed at construction;
        /// a trailing "*" marks a group.
        /// </summary>
        private readonly string[] _items;

        private const char Delimiter = '.';

        private const string Wildcard = "*";

        /// <summary>
        /// Constructs a <see cref="ResourceIdentifier"/> from a resourceId.
        /// </summary>
        /// <param name="resourceId">resourceId composed per definition in access mapping file.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        public ResourceIdentifier(string resourceId)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(resourceId, "resourceId");
                // Splitting keeps empty segments, so "a..b", ".a" or an empty string yield an
                // empty item and fail the validity check below.
                _items = resourceId.Split(Delimiter);
                if (!IsValid())
                {
                    // The message carries the raw input, not the quoted joined form used by the
                    // other constructor.
                    throw AuthorizationException.ResourceIdInvalid(resourceId);
                }
            }
        }

        /// <summary>
        /// Constructs a <see cref="ResourceIdentifier"/> from an array of resourceId items.
        /// </summary>
        /// <param name="resourceItems">array of resourceId items.</param>
        /// <exception cref="AuthorizationException">throws an <see cref="AuthorizationException"/></exception>
        public ResourceIdentifier(string[] resourceItems)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(resourceItems, "resourceItems");
                // An empty array would pass the validity loops and give an identifier with no
                // items, so it is rejected here.
                Assert.AssertTrue(resourceItems.Length > 0, "specify at least one resource item");
                // The caller's array is kept without copying, so later changes to it change this
                // identifier.
                _items = resourceItems;
                if (!IsValid())
                {
                    throw AuthorizationException.ResourceIdInvalid(ConvertToString());
                }
            }
        }

        /// <summary>
        /// Indicates whether a resource is a group.
        /// </summary>
        /// <returns>true if the resource is a group.</returns>
        public bool IsGroup()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The length guard matters only for an empty item list, which both constructors
                // reject.
                var isGroup = _items.Length > 0 && _items[_items.Length - 1].Equals(Wildcard);
                Logger.Debug("IsGorup: " + isGroup);
                return isGroup;
            }
        }

        /// <summary>
        /// Inspects whether a <see cref="ResourceIdentifier"/> includes another <see cref="ResourceIdentifier"/>
        /// </summary>
        /// <param name="other">the other <see cref="ResourceIdentifier"/></param>
        /// <returns>true if includes.</returns>
        public bool Includes(ResourceIdentifier other)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(other, "other");
                // A group matches by prefix and a plain element only by exact equality, so "a.b"
                // never includes "a.b.c".
                var includes = IsGroup() ? GroupIncludes(other) : ElementIncludes(other);
                Logger.Debug("Includes: " + includes);
                return includes;
            }
        }

        /// <summary>
        /// Inspects a <see cref="ResourceIdentifier"/> is valid.
        /// </summary>
        /// <returns>true if is valid.</returns>
        private bool IsValid()
        {
            // Rule one: no segment may be null or empty.
            foreach (var item in _items)
            {
                if (string.IsNullOrEmpty(item))
                {
                    return false;
                }
            }

            var count = 0;
            foreach (var item in _items)
            {
                if (item.Equals(Wildcard))
                {
                    count++;
                }
            }
            // Rule two: at most one wildcard, and when present it must be the last item; "a.*.b"
            // and "a.*.*" are both invalid.
            if (count > 1)
            {
                return false;
            }
            var isGroup = _items.Length > 0 && _items[_items.Length - 1].Equals(Wildcard);
            return count <= 0 || isGroup;
        }

        /// <summary>
        /// Checks whether this group contains the other <see cref="ResourceIdentifier"/>
        /// </summary>
        /// <param name="other">the other <see cref="ResourceIdentifier"/></param>
        /// <returns>true if includes.</returns>
        private bool GroupIncludes(ResourceIdentifier other)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The other identifier needs at least the prefix length. "a.b.*" matches "a.b" and
                // "a.b.c", but not "a". A bare "*" has an empty prefix and matches everything.
                if (other._items.Length < _items.Length - 1)
                {
                    return false;
                }
                for (var i = 0; i < _items.Length - 1; i++)
                {
                    // Segments compare case-sensitively here. The builder lowercases items, so
                    // requested names must be lowercase to match.
                    if (!_items[i].Equals(other._items[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Verifies whether this <see cref="ResourceIdentifier"/> includes the other resource.
        /// </summary>
        /// <param name="other">other resource.</param>
        /// <returns>true if includes.</returns>
        private bool ElementIncludes(ResourceIdentifier other)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_items.Length != other._items.Length)
                {
                    return false;
                }
                for (var i = 0; i < _items.Length; i++)
                {
                    if (!_items[i].Equals(other._items[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Converts a <see cref="ResourceIdentifier"/> to a string.
        /// </summary>
        /// <returns>the converted string.</returns>
        private string ConvertToString()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Wraps the dotted form in double quotes for messages, e.g. "a.b.*" becomes
                // "\"a.b.*\"".
                var builder = new StringBuilder("\"");
                builder.Append(ToDbString());
                builder.Append("\"");
                return builder.ToString();
            }
        }

        /// <summary>
        /// Returns a string suitable for inserting into Resource table.
        /// </summary>
        /// <returns>string for inserting into Resource table.</returns>
        public string ToDbString()
        {
            using (LogManager.GetTracer(Logger))
            {
                const char delimiter = Delimiter;
                // Rejoins the items with '.', so a string-built identifier round-trips to its
                // input.
                return string.Join(delimiter.ToString(CultureInfo.InvariantCulture), _items);
            }
        }

        /// <summary>
        /// Returns a <see cref="ResourceIdentifier"/> in string.
        /// </summary>
        /// <returns>the <see cref="ResourceIdentifier"/> in string.</returns>
        public override string ToString()
        {
            using (LogManager.GetTracer(Logger))
            {
                return ConvertToString();
            }
        }

        /// <summary>
        /// Computes hash code for a <see cref="ResourceIdentifier"/>
        /// </summary>
        /// <returns>the computed hash code.</returns>
        public override int GetHashCode()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The hash is computed over the same ordered items that Equals compares, so equal
                // identifiers hash equally. Overflow wraps silently in the default unchecked
                // context.
                var hashCode = 17;
                foreach (var item in _items)
                {
                    hashCode = hashCode * 59 + item.GetHashCode();
                }
                return hashCode;
            }
        }

        /// <summary>
        /// Determines whether two specified objects have the same value.
        /// </summary>
        /// <param name="other">the other object.</param>
        /// <returns>true if equals.</returns>
        public override bool Equals(object other)
        {
            using (LogManager.GetTracer(Logger))
            {
                var id = other as ResourceIdentifier;
                if (id == null)
                {
                    return false;
                }
                if (id._items.Length != _items.Length)
                {
                    return false;
                }

                var i = 0;
                foreach (var itemStr in id._items)
                {
                    // This is ordinal, case-sensitive equality per segment; "*" is compared
                    // literally, not treated as a pattern.
                    if (!itemStr.Equals(_items[i++]))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
