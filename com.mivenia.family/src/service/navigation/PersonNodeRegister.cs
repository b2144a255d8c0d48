/*
 * Records which tree nodes show a given person, grouped by tree section. Each person maps to a
 * dictionary from section to a list of nodes, and Register creates the inner dictionary and list
 * on first use. Deregister removes empty lists and dictionaries again, so a person listed by
 * Sections always has at least one node.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.navigation
{
    class PersonNodeRegister
    {
        private readonly Dictionary<IPerson, IDictionary<PersonTreeSection, IList<ITreeNode>>> personNodes =
            new Dictionary<IPerson, IDictionary<PersonTreeSection, IList<ITreeNode>>>();

        public void Clear()
        {
            personNodes.Clear();
        }

        public IList<ITreeNode> NodesOfSection(IPerson person, PersonTreeSection section)
        {
            // A copy is returned, so callers may register or deregister nodes while iterating the
            // result; an unknown person or section yields an empty list.
            return personNodes.TryGetValue(person, out var dict) && dict.TryGetValue(section, out var nodes)
                ? nodes.ToList()
                : new List<ITreeNode>();
        }

        public IList<PersonTreeSection> Sections(IPerson person)
        {
            return personNodes.TryGetValue(person, out var d) ? d.Keys.ToList() : new List<PersonTreeSection>();
        }

        public void Register(IPerson person, PersonTreeSection section, ITreeNode personNode)
        {
            if (!personNodes.ContainsKey(person)) personNodes[person] = new Dictionary<PersonTreeSection, IList<ITreeNode>>();
            if (!personNodes[person].ContainsKey(section)) personNodes[person][section] = new List<ITreeNode>();
            // A node already registered for this person and section is not added again; Contains
            // compares nodes with Equals.
            if (personNodes[person][section].Contains(personNode)) return;
            personNodes[person][section].Add(personNode);
        }

        public void Deregister(PersonTreeSection section, IPerson person, ITreeNode personNode)
        {
            if (personNodes.TryGetValue(person, out var dict)
                && dict.TryGetValue(section, out IList<ITreeNode> nodes))
            {
                nodes.Remove(personNode);
                // Pruning the empty section, then the empty person, keeps Sections from reporting
                // sections that no longer hold any node.
                if (!nodes.Any()) dict.Remove(section);
                if (!dict.Any()) personNodes.Remove(person);
            }
        }
    }
}
