/*
 * A read-only view of a person in the family graph: a name and sex, plus links to parents,
 * children, siblings and partners. Each of those links carries RelationAttributes. Friends are a
 * plain list without attributes.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.interfaces
{
    public interface IPersonRouting
    {
        string DisplayingName { get; }

        bool IsMale { get; }

        IDictionary<IPersonRouting, RelationAttributes> Parents { get; }

        IDictionary<IPersonRouting, RelationAttributes> Children { get; }

        IDictionary<IPersonRouting, RelationAttributes> Siblings { get; }

        IDictionary<IPersonRouting, RelationAttributes> Partners { get; }

        IEnumerable<IPersonRouting> Friends { get; }
    }
}
