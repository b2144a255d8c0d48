/*
 * Keeps the bookkeeping that stops relation walks between persons from revisiting pairs, and holds
 * two recursive walks and the settings that switch engine behaviour. RelationController keeps
 * three records: a stack of ego/relative pairs in progress, a per-ego set of pairs already
 * handled, and a list of forced pairs. Process records a pair and says whether work on it may go
 * ahead, and Finish pops that pair once it is on top of the stack. When the stack empties, the
 * handled and forced records are cleared, so this state lasts for one top-level operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;


namespace com.mivenia.family.businessobjects.person
{
    public partial class Person : SerializableObject, IComparable, IPerson, IPersonData, IPersonRouting, IPersonMarriageRouting
    {
        #region public Class RelationEngine

        public partial class RelationEngine
        {
            private class RelationController
            {
                #region _runningActions (Darf kein HashSet mit IEqualityComparer<Relationship> sein, wegen FindeVorfahrenVäterlicherseits)

                /// <summary>
                /// Pairs in progress, innermost on top. ToList returns them top first, which is why
                /// WasAlreadyProcessed starts its loop at index 1 after checking the top with Peek.
                /// </summary>
                private readonly Stack<Relationship> _runningActions = new Stack<Relationship>();

                #endregion

                #region _forcedActions

                /// <summary>
                /// Pairs allowed to be processed again after they were already seen. Lookups use
                /// Contains, which compares with Equals, not with the reference-only == operator.
                /// </summary>
                private readonly List<Relationship> _forcedActions = new List<Relationship>();

                #endregion

                #region _processedActions

                /// <summary>
                /// For each ego, every relative pushed by Process during the current top-level run;
                /// unlike the stack check, direction matters here.
                /// </summary>
                private readonly IDictionary<IPerson, HashSet<IPerson>> _processedActions = new Dictionary<IPerson, HashSet<IPerson>>();

                #endregion

                #region Struct Relationship

                /// <summary>
                /// Ordered pair of persons. The == and != operators compare both members by
                /// reference, while Equals compares them with their own Equals, and GetHashCode
                /// matches Equals.
                /// </summary>
                private struct Relationship
                {
                    #region Fields

                    private readonly IPerson _ego;
                    private readonly IPerson _verwandter;

                    #endregion

                    #region Ctor

                    public Relationship(IPerson ego, IPerson verwandter)
                    {
                        _ego = ego;
                        _verwandter = verwandter;
                    }

                    #endregion

                    #region Properties

                    public IPerson Ego { get { return _ego; } }
                    public IPerson Relative { get { return _verwandter; } }

                    #endregion

                    #region Equals

                    public static bool operator ==(Relationship i1, Relationship i2)
                    {
                        return ReferenceEquals(i1._ego, i2._ego) && ReferenceEquals(i1._verwandter, i2._verwandter);
                    }

                    public static bool operator !=(Relationship i1, Relationship i2)
                    {
                        return !ReferenceEquals(i1._ego, i2._ego) || !ReferenceEquals(i1._verwandter, i2._verwandter);
                    }

                    #endregion

                    /// <summary>
                    /// Matches regardless of direction, by reference: A-&gt;B is similar to both
                    /// A-&gt;B and B-&gt;A.
                    /// </summary>
                    public bool IsSimilarTo(Relationship other)
                    {
                        return
                            (ReferenceEquals(_ego, other._ego) && ReferenceEquals(_verwandter, other._verwandter))
                            || (ReferenceEquals(_ego, other._verwandter) && ReferenceEquals(_verwandter, other._ego));
                    }

                    public Relationship Revert()
                    {
                        return new Relationship(_verwandter, _ego);
                    }

                    private bool Equals(Relationship other)
                    {
                        return Equals(other._ego, _ego) && Equals(other._verwandter, _verwandter);
                    }

                    public override bool Equals(object obj)
                    {
                        if (ReferenceEquals(null, obj)) return false;
                        if (obj.GetType() != typeof(Relationship)) return false;
                        return Equals((Relationship)obj);
                    }

                    public override string ToString()
                    {
                        return ((IPersonData)_ego).Name + "->" + ((IPersonData)_verwandter).Name;
                    }

                    public override int GetHashCode()
                    {
                        return ((_ego != null ? _ego.GetHashCode() : 0) * 397) ^ (_verwandter != null ? _verwandter.GetHashCode() : 0);
                    }
                }

                #endregion

                /// <summary>
                /// Pairing a person with itself returns false. A new pair is pushed, recorded for
                /// its ego and returns true. A pair seen before returns true only if it was forced,
                /// so a forced pair is walked again without being pushed a second time.
                /// </summary>
                public bool Process(IPerson ego, IPerson verwandter)
                {
                    if (ReferenceEquals(ego, verwandter))
                    {
                        return false;
                    }

                    var relationship = new Relationship(ego, verwandter);

                    if (WasAlreadyProcessed(relationship) == false)
                    {
                        _runningActions.Push(relationship);

                        if (_processedActions.ContainsKey(ego) == false)
                        {
                            _processedActions[ego] = new HashSet<IPerson>();
                        }

                        _processedActions[ego].Add(verwandter);

                        return true;
                    }
                    else
                    {
                        if (_forcedActions.Contains(relationship))
                        {
                            return true;
                        }
                        return false;
                    }
                }

                /// <summary>
                /// Has no effect on a pair that has not been seen in the current run, so forcing
                /// only works after Process. The reverse direction is forced as well, so B-&gt;A is
                /// then accepted too.
                /// </summary>
                public void Force(IPerson ego, IPerson verwandter)
                {
                    if (ReferenceEquals(ego, verwandter))
                    {
                        return;
                    }

                    var relationship = new Relationship(ego, verwandter);
                    if (WasAlreadyProcessed(relationship) && _forcedActions.Contains(relationship) == false)
                        // only force, if already processed and not already forced
                    {
                        _forcedActions.Add(relationship);
                        _forcedActions.Add(relationship.Revert());
                    }
                }

                public bool IsForce(IPerson ego, IPerson verwandter)
                {
                    var relationship = new Relationship(ego, verwandter);
                    return _forcedActions.Contains(relationship);
                }


                public bool IsActive
                {
                    get { return _runningActions.Any(); }
                }

                /// <summary>
                /// Does nothing unless the pair is on top of the stack. A forced pair that is not
                /// on top counts as a re-run that was never pushed, so it leaves the stack alone.
                /// Ending the last running pair wipes the processed and forced records.
                /// </summary>
                public void Finish(IPerson ego, IPerson relative)
                {
                    var relationship = new Relationship(ego, relative);
                    if (_forcedActions.Contains(relationship) && _runningActions.Peek() != relationship)
                        // operation is in forced mode
                    {
                        return;
                    }

                    if (WasAlreadyProcessed(relationship) == false)
                    {
                        return;
                    }

                    if (_runningActions.Peek() != relationship)
                    {
                        return;
                    }

                    _runningActions.Pop();

                    if (_runningActions.Any() == false)
                    {
                        _processedActions.Clear();
                        _forcedActions.Clear();
                    }
                }

                /// <summary>
                /// Checks in this order: with nothing running, nothing counts as seen; then the top
                /// of the stack counts; then any lower stack entry counts in either direction;
                /// otherwise the per-ego record decides, in the exact direction. For example, with
                /// A-&gt;B below C-&gt;D on the stack, a request for B-&gt;A is reported as already
                /// processed.
                /// </summary>
                private bool WasAlreadyProcessed(Relationship relationship)
                {
                    if (_runningActions.Any() == false)
                    {
                        return false;
                    }

                    if (_runningActions.Peek() == relationship)
                    {
                        return true;   //running 
                    }

                    var lsiKeys = _runningActions.ToList();
                    for (var i = 1; i < lsiKeys.Count; i++)
                    {
                        if (lsiKeys[i].IsSimilarTo(relationship))
                        {
                            return true; // runs from above
                        }
                    }

                    HashSet<IPerson> lst;

                    return _processedActions.TryGetValue(relationship.Ego, out lst) && lst.Contains(relationship.Relative);
                }
            }

            private delegate void RelationBacklinkDelegate(IPerson ego, IPerson person, RelationRoleContext context);


            /// <summary>
            /// lst must not be null. The method first adds the ego's parent entries whose relative
            /// is male. It then asks both parents, male or not, to add their own ancestors into the
            /// same collection.
            /// </summary>
            public void FindeVorfahrenVaeterlicherseits(IPersonData ego, ICollection<Relationship> lst)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(lst, "lst");

                    foreach (var eltern in ParentsCache.Get(ego).Where(r => r.Relative.Geschlecht == Gender.Male))
                    {
                        lst.Add(eltern);
                    }

                    foreach (var eltern in ParentsCache.Get(ego))
                    {
                        eltern.Relative.FindAncestors(lst);
                    }

                    return;
                }
            }

            /// <summary>
            /// Adds every child relationship of ego to descendants, then recurses only into
            /// children that were newly added. A descendant reached by two paths is therefore
            /// walked once, and a cycle stops. With A having children B and C, both are added
            /// before B's children are looked at.
            /// </summary>
            public void FindDescendants(IPersonData ego, HashSet<Relationship> descendants)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(descendants, "descendants");

                    var children = ChildrenCache.Get(ego);

                    var addedDescendant = new List<Relationship>();
                    foreach (var child in children)
                    {
                        if (descendants.Add(child))
                        {
                            addedDescendant.Add(child);
                        }
                    }

                    foreach (var desc in addedDescendant)
                    {
                        FindDescendants(desc.Relative, descendants);
                    }
                }
            }
        }

        #endregion

        #region public Class PersonSettings

        public class PersonSettings
        {
            /// <summary>
            /// Creating settings resets the static engine flags to fast off, plausibility checks on
            /// and update off, which changes them for every other holder of settings too.
            /// </summary>
            public PersonSettings()
            {
                EventsEnabled = true;
                FastRelationEngine = false;
                PlausiChecksRelationEngine = true;
                UpdateRelationEngine = false;
            }

            /// <summary>
            /// Backed by a static field of Person, so the value is shared across all instances and
            /// not kept per settings object.
            /// </summary>
            public bool EventsEnabled
            {
                get { return _eventsEnabled; }
                set { _eventsEnabled = value; }
            }

            /// <summary>
            /// This property and the next two read and write static RelationEngine members
            /// directly; the settings object keeps no copy of its own.
            /// </summary>
            public bool FastRelationEngine
            {
                get { return RelationEngine.FastRelations; }
                set { RelationEngine.FastRelations = value; }
            }

            public bool PlausiChecksRelationEngine
            {
                get { return RelationEngine.PlausiChecks; }
                set { RelationEngine.PlausiChecks = value; }
            }

            public bool UpdateRelationEngine
            {
                get { return RelationEngine.Update; }
                set { RelationEngine.Update = value; }
            }

            public void InitRelationsEngineForTest()
            {
                RelationEngine.InitForTest();
            }
        }

        #endregion

        private enum BirthNameModeType
        {
            TakeMother,
            TakeFather,
            TakeNone
        }
    }
}
