/*
 * Keeps the relationship graph between persons up to date for RelationEngine. It fills in derived
 * relatives around a person from the biological parents, siblings, partners and children, and it
 * removes a relationship together with the links that depend on it. It also answers membership,
 * kinship-kind, permission and search queries over a person's Relationships. Additions go through
 * AddRelative with one role object per kind of relative. RemoveRelative runs its work between
 * ControllerRemoveRelations.Process and Finish, and it calls itself again, directly and through
 * RemoveRelationship, to detach partners, descendants, siblings and ancestors on the far side of a
 * parent–descendant cut. The queries compare persons by reference and roles by runtime type plus
 * the IstStief and IstHalb results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.relationcheck;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase.grossOnkelBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common;

namespace com.mivenia.family.businessobjects.person
{
    public partial class Person 
    {
        public partial class RelationEngine
        {
            /// <summary>
            /// Links ego to one grandparent and to the people reached from that grandparent: the
            /// grandparent's siblings as GrossOnkelBase, the grandparent's other children as
            /// OnkelBase, and the grandparent's partners as Grosseltern. Every AddRelative call
            /// here stores the relation on ego's side, because ego is the first argument.
            /// </summary>
            private void VerknuepfeGrossElternteil(IPerson ego, IPerson grossElternTeil)
            {
                // A missing grandparent is not an error; the method just does nothing.
                if (grossElternTeil == null) return;

                AddRelative(ego, grossElternTeil, Grosseltern.Objekt);
                
                foreach (Relationship siblings in grossElternTeil.AllSiblings)
                {
                    AddRelative(ego, siblings.Relative, GrossOnkelBase.Objekt);
                }

                foreach (Relationship kinder in grossElternTeil.Kinder)
                {
                    // The grandparent's children include ego's own biological parent. This check
                    // keeps that parent from also being recorded as an uncle or aunt.
                    if (kinder.Relative != ego.BiologicalMother && kinder.Relative != ego.BiologicalFather)
                    {
                        AddRelative(ego, kinder.Relative, OnkelBase.Objekt);
                    }
                }

                // A partner counts as a grandparent only when grossElternTeil really is a
                // biological parent of ego's mother or father. When grossElternTeil is reached any
                // other way, its partners are skipped.
                foreach (PartnerRelationship partners in grossElternTeil.Partner)
                {
                    // The null checks must come first because the comparisons below read
                    // BiologicalMother and BiologicalFather of ego's parent.
                    if (ego.BiologicalMother != null)
                    {
                        if (grossElternTeil == ego.BiologicalMother.BiologicalMother || grossElternTeil == ego.BiologicalMother.BiologicalFather)
                        {
                            AddRelative(ego, partners.Relative, Grosseltern.Objekt);
                        }
                    }

                    if (ego.BiologicalFather != null)
                    {
                        if (grossElternTeil == ego.BiologicalFather.BiologicalMother || grossElternTeil == ego.BiologicalFather.BiologicalFather)
                        {
                            AddRelative(ego, partners.Relative, Grosseltern.Objekt);
                        }
                    }
                }
            }

            /// <summary>
            /// Completes the derived relatives of ego from its biological parents and its partners.
            /// Some links are stored on ego's side and some on the relative's side, depending on
            /// the first argument passed to AddRelative.
            /// </summary>
            public void VerwandschaftErgaenzen(Person ego)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    // The mother branch and the father branch below are identical. If both parents
                    // are missing, only the partner loop at the end does anything.
                    IPerson mother = ego.BiologicalMother;
                    if (mother != null)
                    {

                        AddRelative(ego, mother, verwandschaft.eltern.Eltern.Objekt);
                        // Despite the variable names, these are the mother's own parents, and they
                        // are added to ego with the Grosseltern role.
                        IPerson maternalGreatGrandmother = mother.BiologicalMother;
                        if (maternalGreatGrandmother != null)
                        {
                            AddRelative(ego, maternalGreatGrandmother, Grosseltern.Objekt);
                        }

                        IPerson maternalGreatGrandFather = mother.BiologicalFather;
                        if (maternalGreatGrandFather != null)
                        {
                            AddRelative(ego, maternalGreatGrandFather, Grosseltern.Objekt);
                        }

                        foreach (Relationship siblings in mother.AllSiblings)
                        {
                            // The argument order is reversed here: the relation is stored on the
                            // sibling's side, with ego as its niece or nephew. The sibling's
                            // partners are treated the same way right after.
                            AddRelative(siblings.Relative, ego, NeffeBase.Objekt);

                            foreach (PartnerRelationship partners in siblings.Relative.Partner)
                            {
                                AddRelative(partners.Relative, ego, NeffeBase.Objekt);
                            }

                            // The children of a parent's sibling are cousins of ego. Each cousin
                            // receives ego under CousinBase on the cousin's own side.
                            foreach (Relationship neffen in siblings.Relative.Kinder)
                            {
                                AddRelative(neffen.Relative, ego, CousinBase.Objekt);
                            }
                        }
                    }

                    IPerson father = ego.BiologicalFather;
                    if (father != null)
                    {
                        AddRelative(ego, father, verwandschaft.eltern.Eltern.Objekt);

                        IPerson paternalGreatGrandmother = father.BiologicalMother;
                        if (paternalGreatGrandmother != null)
                        {
                            AddRelative(ego, paternalGreatGrandmother, Grosseltern.Objekt);
                        }

                        IPerson paternalGreatGrandFather = father.BiologicalFather;
                        if (paternalGreatGrandFather != null)
                        {
                            AddRelative(ego, paternalGreatGrandFather, Grosseltern.Objekt);
                        }

                        foreach (Relationship siblings in father.AllSiblings)
                        {
                            AddRelative(siblings.Relative, ego, NeffeBase.Objekt);

                            // Hinzufuegen der Nichten und Neffen ueber die Partnerbeziehungen
                            foreach (PartnerRelationship partners in siblings.Relative.Partner)
                            {
                                AddRelative(partners.Relative, ego, NeffeBase.Objekt);
                            }

                            // Hinzufuegen der Cousin/Cousine ueber die eigenen Kinder der Geschwister
                            foreach (Relationship neffen in siblings.Relative.Kinder)
                            {
                                AddRelative(neffen.Relative, ego, CousinBase.Objekt);
                            }
                        }
                    }

                    // Each of ego's partners gets three kinds of links. Ego's siblings see the
                    // partner as SchwagerBase, ego's children see the partner as a parent
                    // (Eltern), and ego sees the partner's biological parents as Schwiegereltern.
                    foreach (PartnerRelationship partners in ego.Partner)
                    {
                        foreach (Relationship egoSiblings in ego.AllSiblings)
                        {
                            AddRelative(egoSiblings.Relative, partners.Relative, SchwagerBase.Objekt);
                        }
                        
                        // A partner of ego becomes an Eltern relative of every child of ego,
                        // whether or not the partner is that child's biological parent.
                        foreach (Relationship egoKinder in ego.Kinder)
                        {
                            AddRelative(egoKinder.Relative, partners.Relative, verwandschaft.eltern.Eltern.Objekt);                            
                        }

                        if (partners.Relative.BiologicalMother != null)
                        {
                            AddRelative(ego, partners.Relative.BiologicalMother, Schwiegereltern.Objekt);
                        }

                        if (partners.Relative.BiologicalFather != null)
                        {
                            AddRelative(ego, partners.Relative.BiologicalFather, Schwiegereltern.Objekt);
                        }
                    }
                }
            }

            /// <summary>
            /// Removes the relationship between ego and relative, then cleans up the links that
            /// depended on it. Returns false when nothing was removed.
            /// </summary>
            public bool RemoveRelative(IPerson ego, IPerson relative)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    var egoPerson = ego as Person;
                    // If the cast fails, relative is null, or Process refuses, the method returns
                    // before Process has succeeded. In that case Finish is not called.
                    if (egoPerson == null || relative == null || !ControllerRemoveRelations.Process(egoPerson, relative))
                    {
                        return false;
                    }    
                        
                    // From here on, every exit path calls Finish, because Process has already
                    // succeeded. A pair with no role from Verwandtschaftsrolle ends here.
                    if (Verwandtschaftsrolle(ego, relative) == null)
                    {
                        ControllerRemoveRelations.Finish(egoPerson, relative);
                        return false;
                    }

                    IPerson vorfahre;
                    IPerson nachkomme;

                    // Sets vorfahre and nachkomme only when one of the two persons is an ancestor
                    // of the other. Otherwise both stay null, and that chooses the else branch
                    // near the end.
                    AncestorRelation(ego, relative, out vorfahre, out nachkomme);

                    #region Partnerbeziehung?

                    // A partner can only be removed if CanRemovePartner allows it; this check also
                    // receives CommonChildren. Removal deactivates an active partnership first and
                    // then drops the partner info on both sides.
                    if (IsPartner(ego, relative))
                    {
                        // This early return happens after Process succeeded, so Finish runs first.
                        if (!egoPerson.CanRemovePartner(relative, CommonChildren))
                        {
                            ControllerRemoveRelations.Finish(egoPerson, relative);
                            return false;
                        }
                        
                        if (egoPerson.IsActivePartner(relative))
                        {
                            egoPerson.SetActivePartner(relative, false);
                        }

                        egoPerson._partnerInfos.RemoveInfo(relative);

                        relative.RemovePartnerInfo(ego);
                    }

                    #endregion

                    /* vorfahre und nachkomme aus dem Relationship entfernen*/
                    Relationship relationEgo = ego.FindRelationshipWith(relative);
                    // The direct relationship is removed from both persons. The reverse link is
                    // looked up separately and may be absent.
                    if (relationEgo != null)
                    {
                        ego.RemoveRelationship(relationEgo);
                        ((Person)ego).OnPersonRelationTouched();
                        Relationship relationRel = relative.FindRelationshipWith(ego);
                        if (relationRel != null)
                        {
                            relative.RemoveRelationship(relationRel);
                        }

                        #region Wenn der Nachkomme und die Geschwister eine gemeinsame Vorfahren hatten dann geschwister bestehen lassen

                        // When a parent–descendant link is cut, the descendant's siblings lose
                        // their link as well. The loop below restores a sibling only if that
                        // sibling still shares a non-step parent with the descendant.
                        if (vorfahre != null)
                        {
                            // Update is set to true only inside this scope, which comes from
                            // Scope.KeepProperty for that property. The re-adding of siblings
                            // below runs while it is true.
                            using (Scope.KeepProperty(typeof(RelationEngine), "Update"))
                            {
                                Update = true;

                                foreach (Relationship relationship in vorfahre.Kinder)
                                {
                                    Person sibling = relationship.Relative;
                                    // Skips the descendant itself, which is also one of the
                                    // ancestor's children.
                                    if (sibling == nachkomme) continue;

                                    var vfRelRoleNachkomme = nachkomme.Relationships.FirstOrDefault(r => r.Relative == sibling);
                                    // Only children that the descendant already holds with a
                                    // Geschwister role are checked again. Any other child of the
                                    // ancestor is left alone.
                                    if (vfRelRoleNachkomme == null || !(vfRelRoleNachkomme.Role is Geschwister)) continue;

                                    /* Überprüfung, ob Nachkomme und Geschwister gemeinsame leibliche Eltern haben*/
                                    var vfRelRoleVorfahre = nachkomme.Relationships
                                        .Where(r => r.Role is Eltern && !IstStief(r.Role))
                                        .Select(r => r.Relative);

                                    // The direct link to vorfahre was removed above, so it no
                                    // longer appears among the descendant's parents. A shared
                                    // parent found here must therefore be another non-step parent.
                                    var vfRelRoleSibling = sibling.Relationships
                                        .Where(r => r.Role is Eltern && !IstStief(r.Role))
                                        .Select(r => r.Relative);

                                    if (vfRelRoleVorfahre.Intersect(vfRelRoleSibling).Any())
                                    {
                                        // The sibling link is added again in both directions, with
                                        // a null role argument.
                                        AddRelative(nachkomme, sibling, null);
                                        AddRelative(sibling, nachkomme, null);
                                    }
                                }
                            }
                        }
                        #endregion
                    }

                    // This cascade runs whenever an ancestor relation exists, even if no direct
                    // relationship was found above.
                    if (vorfahre != null)
                    {
                        // Each partner of the descendant, and each parent of that partner taken
                        // from ParentsCache, is detached from the ancestor through a recursive
                        // RemoveRelative call.
                        foreach (PartnerRelationship nkPartner in nachkomme.Partner)
                        {
                            RemoveRelative(nkPartner.Relative, vorfahre);

                            List<Relationship> lstPartnerEltern = ParentsCache.Get(nkPartner.Relative);
                            foreach (Relationship partnerElternTeil in lstPartnerEltern)
                            {
                                RemoveRelative(partnerElternTeil.Relative, vorfahre);
                            }
                        }

                        // Every descendant of nachkomme is detached from the ancestor as well.
                        foreach (Relationship nkNachkommen in nachkomme.Nachkommen)
                        {
                            RemoveRelative(nkNachkommen.Relative, vorfahre);
                        }

                        /* Die Geschwister und die Vorfahren des Vorfahren vom Nachkommen lösen */
                        RemoveRelationship(nachkomme, vorfahre.AllSiblings, true);
                        // RemoveRelationship with kinder set to true detaches the ancestor's
                        // siblings and the ancestor's own ancestors from the descendant, along
                        // with each one's children.
                        RemoveRelationship(nachkomme, vorfahre.Vorfahren, true);

                    }
                    else
                    {
                        // Without an ancestor relation, ego's siblings and partners are detached
                        // from relative. Their children are not included here.
                        RemoveRelationship(relative, ego.AllSiblings, false);
                        RemoveRelationship(relative, ego.Partner.Select(r => r.Relationship), false);
                    }

                    // Reached only after Process succeeded and the role check passed. The method
                    // returns true even if no direct relationship object was found.
                    ControllerRemoveRelations.Finish(egoPerson, relative);
                    return true;
                }
            }

            /// <summary>
            /// Works out which of two persons is the ancestor. If ego is the same person as
            /// verwandter, both out values stay null. If ego.IsAncestorOf(verwandter) holds,
            /// verwandter becomes vorfahre and ego becomes nachkomme. If
            /// verwandter.IsAncestorOf(ego) holds, the roles are swapped. When both hold, the
            /// second check wins because it runs last.
            /// </summary>
            private static void AncestorRelation(IPerson ego, IPerson verwandter, out IPerson vorfahre, out IPerson nachkomme)
            {
                vorfahre = null;
                nachkomme = null;
                if (ego != verwandter)
                {
                    if (ego.IsAncestorOf(verwandter))
                    {
                        vorfahre = verwandter;
                        nachkomme = ego;
                    }
                    
                    if (verwandter.IsAncestorOf(ego))
                    {
                        vorfahre = ego;
                        nachkomme = verwandter;
                    }
                }
            }

            /// <summary>
            /// Calls RemoveRelative(verwandter, nachkomme) for every listed relative except
            /// nachkomme itself. With kinder set, it also does this for each child of every listed
            /// relative.
            /// </summary>
            private void RemoveRelationship(IPerson nachkomme, IEnumerable<Relationship> lstVerwandte, bool kinder)
            {
                foreach (Relationship verwandte in lstVerwandte)
                {
                    IPerson verwandter = verwandte.Relative;

                    // Prevents the call from trying to remove nachkomme's link to itself.
                    if (verwandter == nachkomme)
                    {
                        continue;
                    }

                    RemoveRelative(verwandter, nachkomme);
                    if (kinder)
                    {
                        // Kinder der Geschwister auch entfernen
                        foreach (Relationship kind in verwandter.Kinder)
                        {
                            RemoveRelative(kind.Relative, nachkomme);
                        }
                    }
                }
            }

            /// <summary>
            /// Strips ego of all relationships. Sibling links are cut directly on both sides.
            /// Everything else goes through ego.RemoveRelative, and children are handled first.
            /// </summary>
            public void AlleVerwandtenEntfernen(Person ego)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    // ToArray takes a snapshot, because removing a relationship while enumerating
                    // ego.Relationships would change the collection during the loop.
                    foreach (Relationship v_sibl in ego.Relationships.Where(r => r.Role is Geschwister).ToArray())
                    {
                        RemoveVerwandtschaft(v_sibl.Relative, ego);
                        ego.RemoveRelationship(v_sibl); // Sich selber entfernen
                        v_sibl.Relative.OnPersonRelationTouched();
                    }

                    // The remaining relationships are copied into a separate list so that
                    // ego.RemoveRelative can change ego.Relationships while the list is being
                    // walked.
                    var mylst = new List<Relationship>();
                    foreach (var v in ego.Relationships)
                    {
                        mylst.Add(v);
                    }
                    // Each child is removed once here and added to mylst, so a child may be passed
                    // to ego.RemoveRelative a second time in the next loop.
                    foreach (var v in ego.Kinder)
                    {
                        ego.RemoveRelative(v.Relative);
                        mylst.Add(v);
                    }
                    foreach (var v in mylst)
                    {
                        ego.RemoveRelative(v.Relative);
                    }
                    // Raised once, after all removals are done.
                    ego.OnPersonChange();
                }
            }

            #region RelationanShip-Verwaltung

            /// <summary>
            /// Removes only the first relationship of ego that points to verwandter, then stops.
            /// Any later entries for the same person stay in place.
            /// </summary>
            private static void RemoveVerwandtschaft(IPerson ego, IPerson verwandter)
            {
                foreach (Relationship v in ego.Relationships)
                {
                    if (v.Relative == verwandter)
                    {
                        ego.RemoveRelationship(v);
                        return;
                    }
                }
            }
            #endregion

            #region Prüffunktion

            /// <summary>
            /// Returns true if ego has any relationship to relative whose role is the requested
            /// role type or a subtype of it. The step flag and the half flag must also match
            /// exactly. For example, a request for a full sibling does not match a stored half
            /// sibling, because the IstHalb results differ.
            /// </summary>
            public bool IstVerwandtschaftDefiniert(IPersonData ego, IPerson relative, RoleOfRelationship role)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {

                    foreach (Relationship v in ego.Relationships)
                    {
                        if (v.Relative == relative)
                        {
                            var ts = role.GetType();
                            var tctxtRole = v.Role.GetType();

                            // IsAssignableFrom accepts derived role types, so a base role type
                            // matches all of its specialised roles.
                            if (ts.IsAssignableFrom(tctxtRole)
                                &&
                                (IstStief(role) == IstStief(v.Role))
                                &&
                                    (IstHalb(role) == IstHalb(v.Role)))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }


            /// <summary>
            /// Checks only whether any relationship to relative exists, compared by reference, and
            /// ignores the role.
            /// </summary>
            private static bool ContainsRelationship(IPersonData ego, IPerson relative)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {

                    foreach (Relationship v in ego.Relationships)
                    {
                        if (v.Relative == relative)
                            return true;
                    }
                    return false;
                }
            }

            #region Pruefung der Art der Verwandschaft

            /// <summary>
            /// Delegates to RelationAnalyzer.WithoutFriendship rather than to the stored
            /// relationships. If ego or relative is not a Person, the `as` cast passes null to
            /// Analyze.
            /// </summary>
            public bool IstVerwandtschaftDefiniert(IPersonData ego, IPerson relative)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    var e = ego as Person;
                    var r = relative as Person;

                    return RelationAnalyzer.WithoutFriendship.Analyze(e, r) != null;
                }
            }

            /// <summary>
            /// Like the overload above, but uses the Consanguine analyzer, so only blood relations
            /// give a non-null result.
            /// </summary>
            public bool IstBlutsVerwandtschaftDefiniert(IPersonData ego, IPerson relative)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    var e = ego as Person;
                    var r = relative as Person;

                    var res= RelationAnalyzer.Consanguine.Analyze(e, r);
                    return res != null;
                }

            }
            /// <summary>
            /// Related but not by blood, for example an in-law. Both analyzers run in full, one
            /// after the other, on each call.
            /// </summary>
            public bool IstIndirekteVerwandtschaftDefiniert(IPersonData ego, IPerson relative)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    var verwandt = IstVerwandtschaftDefiniert(ego, relative);
                    var verwandtBlutsverwandtschaft = IstBlutsVerwandtschaftDefiniert(ego, relative);
                    return (verwandt && !verwandtBlutsverwandtschaft);
                }
            }

            #endregion

            #region TestIst...

            /// <summary>
            /// Each CanBe check asserts only testPerson, builds a rule object for the pair and
            /// returns its IsAllowed result. Friendship receives the Verwandtschaftsrolle method
            /// itself as an argument and gets no PersonRulesEngine.
            /// </summary>
            public bool CanBeFriendOf(IPerson ego, IPerson testPerson)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(testPerson, "Die zu prüfende Person darf nicht null sein.");

                    return new Friendship(ego, testPerson, ResourceManager, Verwandtschaftsrolle).IsAllowed();
                }
            }

            public bool CanBePartnerOf(IPerson ego, IPerson testPerson)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(testPerson, "Die zu prüfende Person darf nicht null sein.");

                    // PartnerShip, ChildOf and SiblingOf receive PersonRulesEngine. ChildOf and
                    // ParentOf also receive the RelationRoleContext from the caller.
                    return new PartnerShip(ego, testPerson, ResourceManager, PersonRulesEngine).IsAllowed();
                }
            }

            public bool CanBeChildOf(IPerson ego, IPerson testPerson, RelationRoleContext context)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(testPerson, "Die zu prüfende Person darf nicht null sein.");

                    return new ChildOf(ego, testPerson, ResourceManager, PersonRulesEngine, context).IsAllowed();
                }
            }

            public bool CanBeSiblingOf(IPerson ego, IPerson testPerson)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(testPerson, "Die zu prüfende Person darf nicht null sein.");

                    return new SiblingOf(ego, testPerson, ResourceManager, PersonRulesEngine).IsAllowed();
                }
            }

            /// <summary>
            /// ParentOf receives the context but no PersonRulesEngine, unlike ChildOf.
            /// </summary>
            public bool CanBeParentOf(IPerson ego, IPerson testPerson, RelationRoleContext context)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(testPerson, "testPerson darf nicht null sein.");

                    return new ParentOf(ego, testPerson, ResourceManager, context).IsAllowed();
                }
            }

            #endregion
            #endregion

            #region Search and Find Methods

            ///   <summary>
            /// Sucht nach vorhandenen Verwandtschaft (von einander)
            /// </summary>
            /// <param name="ego"></param>
            /// <param name="person"></param>
            /// <returns></returns>
            public Relationship FindeVerwandschaftZu(IPersonData ego, IPerson person)
            {
                // Returns the first relationship of ego whose Relative is the same object as
                // person, or null if there is none.
                using (LogManager.GetTracer(Logger.Logger))
                {

                    foreach (Relationship v in ego.Relationships)
                    {
                        if (v.Relative == person)
                        {
                            return v;
                        }
                    }
                    return null;
                }
            }

            ///   <summary>
            /// Sucht nach vorhandenen Verwandtschaft (von einander)
            /// </summary>
            /// <param name="ego"></param>
            /// <param name="personName"></param>
            /// <returns></returns>
            public Relationship FindeVerwandschaftZu(IPersonData ego, string personName)
            {
                // Matches by Name with ordinary string equality, which is case-sensitive. If
                // several relatives share a name, the first one in ego.Relationships is returned.
                using (LogManager.GetTracer(Logger.Logger))
                {

                    foreach (Relationship v in ego.Relationships)
                    {
                        if (v.Relative.Name == personName)
                        {
                            return v;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Sucht alle Personen, deren Relation von ego die bestimmte Rollle in einem bestimmten Geschlecht haben
            /// </summary>
            /// <param name="ego"></param>
            /// <param name="roleToFind">Rolloe der zu findenden Verwandschaft</param>
            /// <param name="genderToFind">Geschlecht der zu findenden Verwandschaft</param>
            public IEnumerable<Relationship> FindRelatedPersons(IPersonData ego, RoleOfRelationship roleToFind, Gender genderToFind)
            {
                // This is an iterator, so nothing runs, including the tracer, until the caller
                // starts enumerating. The tracer is disposed when enumeration ends or the
                // enumerator is disposed.
                using (LogManager.GetTracer(Logger.Logger))
                {
                    foreach (Relationship v in ego.Relationships)
                    {
                        var type = roleToFind.GetType();
                        var type2 = v.Role.GetType();

                        if (type.IsAssignableFrom(type2))
                        {
                            // Unknown on either side matches any gender. So searching for Female
                            // also returns relatives whose gender is unknown.
                            if (genderToFind == Gender.Unknown || v.Relative.Geschlecht == Gender.Unknown || (v.Relative.Geschlecht == genderToFind))
                            {
                                // Unlike IstVerwandtschaftDefiniert, the step and half flags are
                                // only required when the search role has them. A non-step Eltern
                                // search returns step and non-step parents, while a step search
                                // returns only step parents.
                                if ((IstStief(roleToFind) && IstStief(v.Role)) || (!IstStief(roleToFind)))
                                {
                                    if ((IstHalb(roleToFind) && IstHalb(v.Role)) || (!IstHalb(roleToFind)))
                                    {
                                        yield return v;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// Gibt alle Voralfahren der Person aus
            public void FindeVorfahren(IPerson ego, ICollection<Relationship> lst)
            {
                // Adds all of a generation's parents before descending into them. For a mother M
                // and father F, where M has parents MM and MF, the order is M, F, MM, MF, the
                // ancestors of MM and MF, and then F's parents. A person reached through two lines
                // is added once per line.
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(lst, "lst");


                    // The parent relationships come from ParentsCache, not from scanning
                    // ego.Relationships.
                    List<Relationship> lstR = ParentsCache.Get(ego);

                    //
                    // zuerst alle Eltern anfügen
                    //
                    foreach (Relationship r in lstR)
                    {
                        lst.Add(r);
                    }

                    //
                    // dann ALLE Eltern durchlaufen
                    //
                    foreach (Relationship r in lstR)
                    {
                        // The recursion stops when ParentsCache returns no parents for a person.
                        FindeVorfahren(r.Relative, lst);
                    }
                }
            }

            /// Gibt alle Voralfahren der Person aus
            public void FindeVorfahrenMuetterlicherseits(IPersonData ego, ICollection<Relationship> lst)
            {
                // Only the first step is filtered by gender: parents whose Geschlecht is Female,
                // so parents of unknown gender are excluded.
                using (LogManager.GetTracer(Logger.Logger))
                {
                    Assert.AssertNotNull(lst, "lst");

                    //
                    // Mutter suchen
                    //
                    foreach (Relationship r in ParentsCache.Get(ego).Where(r => r.Relative.Geschlecht == Gender.Female))
                    {
                        lst.Add(r);
                    }

                    //
                    // dann die Mutter durchlaufen
                    //
                    foreach (Relationship r in ParentsCache.Get(ego).Where(r => r.Relative.Geschlecht == Gender.Female))
                    {
                        // Everything beyond each mother is collected by that mother's own
                        // FindAncestors, with no further filtering here.
                        r.Relative.FindAncestors(lst);
                    }
                }
            }
        }
        #endregion
    }
}
