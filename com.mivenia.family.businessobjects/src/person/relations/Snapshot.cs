/*
 * Turns the relationships and friendships of a set of persons into one string and later restores
 * persons to that state. Create, built from a person list, writes entries such as
 * personId:relativeId#role,relativeId#Friendship and joins the entries with semicolons. Recover,
 * built from a saved string, a current string and a Guid lookup, parses both strings and rewrites
 * each person found in the saved one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.businessobjects.person.relations
{
  public class Snapshot
  {
    private readonly IEnumerable<IPerson> _allPersons;

    private readonly Func<Guid, IPerson> _personFromGuid;
    private readonly string _snapshot;
    private readonly string _current;

    /// <summary>
    /// Only this constructor sets the person list, so Create needs it; Recover needs the other
    /// constructor.
    /// </summary>
    public Snapshot(IEnumerable<IPerson> allPersons)
    {
      _allPersons = allPersons;
    }

    public Snapshot(string snapshot, string current, Func<Guid, IPerson> personFromGuid)
    {
      _snapshot = snapshot;
      _current = current;
      _personFromGuid = personFromGuid;
    }

    public string Create()
    {
      using (LogManager.GetTracer(Logger))
      {
        List<string> result = new List<string>();
        foreach (IPerson person in _allPersons)
        {
          result.Add(SingleFootprint(person));
        }

        return string.Join(";", result.ToArray());
      }
    }


    public void Recover()
    {
      using (LogManager.GetTracer(Logger))
      {
        IDictionary<Guid, IDictionary<Guid, string>> s = ToDictionary(_snapshot);
        IDictionary<Guid, IDictionary<Guid, string>> c = ToDictionary(_current);

        foreach (KeyValuePair<Guid, IDictionary<Guid, string>> kvp in s)
        {
          Guid gPerson = kvp.Key;
          IDictionary<Guid, string> snapshot = kvp.Value;
          // A person missing from the current string gets an empty map, so only the saved links
          // are restored. Persons that appear only in the current string are not visited and keep
          // their links.
          IDictionary<Guid, string> current = c.ContainsKey(gPerson) ? c[gPerson] : new Dictionary<Guid, string>();

          RecoverPerson(gPerson, snapshot, current);
        }
      }
    }


    private void RecoverPerson(Guid gPerson, IDictionary<Guid, string> snapshot,
      IEnumerable<KeyValuePair<Guid, string>> current)
    {
      using (LogManager.GetTracer(Logger))
      {
        IPerson p = _personFromGuid(gPerson);
        // If the lookup cannot resolve the person, that person is skipped entirely; an unresolved
        // relative skips only that one link.
        if (p == null) return;

        foreach (KeyValuePair<Guid, string> kvp in snapshot)
        {
          IPerson related = _personFromGuid(kvp.Key);
          if (related != null)
          {
            // Both lists are cleared for this relative first, so a link that changed between
            // friend and relative ends up as exactly one entry.
            p.Freunde.RemoveAll(x => x.Id == kvp.Key);
            p.RemoveRelative(kvp.Key);

            if (kvp.Value == "Friendship")
            {
              p.Freunde.Add(related);
            }
            else
            {
              p.AddRelationship(new Relationship(p, related as Person,
                RoleOfRelationship.FromString(kvp.Value)));
            }
          }
        }

        // Links added since the snapshot are removed, with no check that the relative still
        // resolves.
        foreach (KeyValuePair<Guid, string> kvp in current)
        {
          if (!snapshot.ContainsKey(kvp.Key))
          {
            p.Freunde.RemoveAll(x => x.Id == kvp.Key);
            p.RemoveRelative(kvp.Key);
          }
        }
      }
    }

    private static IDictionary<Guid, IDictionary<Guid, string>> ToDictionary(string all)
    {
      Dictionary<Guid, IDictionary<Guid, string>> result = new Dictionary<Guid, IDictionary<Guid, string>>();

      foreach (string persons in all.Split(';').Where(s => !String.IsNullOrEmpty(s)))
      {
        Dictionary<Guid, string> relPer = new Dictionary<Guid, string>();
        string[] footprint = persons.Split(':');
        // Entries without exactly one colon, and pairs without exactly one #, are ignored. A
        // malformed Guid throws FormatException, and a relative repeated within one entry throws
        // on Add, while a repeated person overwrites the earlier entry.
        if (footprint.Count() == 2)
        {
          foreach (string rel in footprint[1].Split(',').Where(r => !String.IsNullOrEmpty(r)))
          {
            string[] rp = rel.Split('#');
            if (rp.Count() == 2)
              relPer.Add(new Guid(rp[0]), rp[1]);
          }

          result[new Guid(footprint[0])] = relPer;
        }
      }

      return result;
    }

    private string SingleFootprint(IPerson person)
    {
      List<string> footprint = new List<string>();
      foreach (Relationship rel in
        person.Relationships.Where(r => r.Role.Key != "PART"))
      {
        footprint.Add($"{rel.Relative.Id}#{rel.RoleAsString}");
      }

      foreach (IPerson friend in person.Freunde)
      {
        footprint.Add($"{friend.Id}#Friendship");
      }

      return $"{person.Id}:{String.Join(",", footprint.ToArray())}";
    }

    private static readonly ILog Logger =
      LogManager.GetLogger(typeof(Snapshot));
  }
}
