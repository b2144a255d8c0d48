/*
 * Propagates one newly added relation of a person (ego) to everyone it implies: parents-in-law,
 * siblings-in-law, uncles, nephews, cousins, grandchildren and half or step siblings. Each method
 * first adds the primary link through AddRelative. It then walks the biological parents,
 * AllSiblings, Kinder and CurrentPartner of the people involved and adds each derived link with
 * its own AddRelative call. Plausibility checks only log a warning through WarnFormatOnce and
 * never stop a link. PartnerBaseHinzufuegen and AddChild derive nothing further when AddRelative
 * returns false for the primary link; the other methods ignore its result.
 */
using com.mivenia.framework.common.logging;
using Tracer = com.mivenia.framework.common.logging.LogManager.Tracer;
using com.mivenia.framework.common.serializing;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase.grossNeffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase.grossOnkelBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase.grossNeffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;

namespace com.mivenia.family.businessobjects.person
{
    public partial class Person
    {
        public partial class RelationEngine
        {
            /// <summary>
            /// Links ego to a partner, then links each to the other's family in both directions.
            /// This covers the parents-in-law each way, the siblings-in-law, and parenthood over
            /// each other's children.
            /// </summary>
            private void PartnerBaseHinzufuegen(
                IPerson ego, IPerson partnerBase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    // The warning fires only when plausibility checks are on and the two are
                    // neither partners already nor could be. It is only a warning, and the link
                    // below is added anyway.
                    if (PlausiChecks && !partnerBase.IsPartnerOf(ego) &&
                        !partnerBase.CanBePartnerOf(ego))
                    {
                        WarnFormatOnce("Die Person {0} ist als PartnerIn von {1} nicht plausibel",
                            partnerBase.Name, ego.Name);
                    }
                    // A partner already in ego.Partner, compared by reference, ends the call
                    // before anything is added. Calling twice for the same pair therefore derives
                    // nothing new.
                    foreach (PartnerRelationship e in ego.Partner)
                    {
                        if (e.Relative == partnerBase)
                        { 
                            return;
                        }
                    }

                    // If the main partner link is refused, none of the family links below are
                    // made.
                    if (!AddRelative(ego, partnerBase, PartnerBase.PartnerObjekt))
                    {
                        return;
                    }

                    // Beziehungen von "ego" zu den Eltern von "partnerBase" herstellen
                    if (partnerBase.BiologicalMother != null)
                    {
                        AddRelative(ego, partnerBase.BiologicalMother, Schwiegereltern.Objekt);
                    }
                    if (partnerBase.BiologicalFather != null)
                    {
                        AddRelative(ego, partnerBase.BiologicalFather, Schwiegereltern.Objekt);
                    }

                    // Beziehungen von "partnerBase" zu den Eltern von "ego" herstellen
                    if (ego.BiologicalMother != null)
                    {
                        AddRelative(partnerBase, ego.BiologicalMother, Schwiegereltern.Objekt);
                    }
                    if (ego.BiologicalFather != null)
                    {
                        AddRelative(partnerBase, ego.BiologicalFather, Schwiegereltern.Objekt);
                    }

                    // Beziehungen der Geschwister von "ego" (und deren Partner) zu "partnerBase" herstellen
                    foreach (Relationship relationship in ego.AllSiblings)
                    {
                        // Every kind of sibling from AllSiblings counts. Each sibling's current
                        // partner also gets partnerBase as SchwagerBase; former partners do not.
                        AddRelative(relationship.Relative, partnerBase, SchwagerBase.Objekt);
                        if (relationship.Relative.CurrentPartner != null)
                        {
                            AddRelative(relationship.Relative.CurrentPartner, partnerBase, SchwagerBase.Objekt);
                        }
                    }
                    // Beziehungen von "ego" zu den Geschwistern von "partnerBase" herstellen
                    foreach (Relationship relationship in partnerBase.AllSiblings)
                    {
                        // Unlike the loop above, the partners of partnerBase's siblings are not
                        // linked to ego.
                        AddRelative(ego, relationship.Relative, SchwagerBase.Objekt);
                    }

                    // Beziehungen von "ego" zu den Kindern von "partnerBase" herstellen
                    foreach (Relationship kind in partnerBase.Kinder)
                    {
                        // A failed check only logs; the child gets ego as a parent in any case.
                        if (!kind.Relative.IsParentOf(ego) && 
                            !kind.Relative.CanBeParentOf(ego, RelationRoleContext.Normal))
                        {
                            WarnFormatOnce("Die Person {0} ist als Elternteil von {1} nicht plausibel",
                                partnerBase.Name, ego.Name);
                        }

                        // Added from the child's side, so the child has its parent before the parent's
                        // child link (and its birth-of-child event, which checks the back-links) is made.
                        AddRelative(kind.Relative, ego, verwandschaft.eltern.Eltern.Objekt);
                    }
                    // Beziehungen von "partnerBase" zu den Kindern von "ego" herstellen
                    foreach (Relationship kind in ego.Kinder)
                    {
                        if (!kind.Relative.IsChildOf(ego) && 
                            !kind.Relative.CanBeChildOf(ego, RelationRoleContext.Normal))
                        {
                            WarnFormatOnce("Die Person {0} ist als Kind von {1} nicht plausibel",
                                partnerBase.Name, ego.Name);
                        }
                        // Each of ego's children receives partnerBase with the plain parent role,
                        // not the step-parent role, whatever the child's biological parents are.
                        AddRelative(kind.Relative, partnerBase, verwandschaft.eltern.Eltern.Objekt);
                    }

                    return;
                }
            }

            /// <summary>
            /// Adds child as ego's child and derives the wider family from it. This covers
            /// grandparents, ego's siblings and their children, the child's full siblings as
            /// further children of ego, the child's partner, the siblings of ego's partner, and an
            /// implicit partner for the child's other parent. It also covers sibling links among
            /// ego's children and the child's own children as grandchildren.
            /// </summary>
            private void AddChild(
                IPerson ego, IPerson child, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    if (PlausiChecks)
                    {
                        // Step links are never checked. In any other context a warning is logged
                        // only when the relation neither exists already nor is possible.
                        if (context != RelationRoleContext.Stief && 
                            !ego.IsParentOf(child) && !ego.CanBeParentOf(child, context))
                        {
                            WarnFormatOnce("Die Person {0} ist als Elternteil von {1} nicht plausibel",
                                ego.Name, child.Name);
                        }

                        if (context != RelationRoleContext.Stief && 
                            !child.IsChildOf(ego) && !child.CanBeChildOf(ego, context))
                        {
                            WarnFormatOnce("Die Person {0} ist als Kind von {1} nicht plausibel",
                                child.Name, ego.Name);
                        }
                    }

                    // The Stief context stores the step-child role, and every other context stores
                    // the plain child role. A refused link stops the method before anything is
                    // derived.
                    if (!AddRelative(ego, child, context == RelationRoleContext.Stief ? Kind.StiefKindObjekt : Kind.Objekt))
                    {
                        return;
                    }

                    // Beziehungen von "child" zu den Eltern von "ego" herstellen
                    VerknuepfeGrossElternteil(child, ego.BiologicalMother);
                    VerknuepfeGrossElternteil(child, ego.BiologicalFather);

                    // Beziehungen von "child" zu Geschwistern und Kindern von Geschwistern von "ego" herstellen
                    foreach (Relationship geschwister in ego.AllSiblings)
                    {
                        // Each of ego's siblings, of any kind, gets the child as NeffeBase. Each
                        // of their children gets the child as CousinBase.
                        AddRelative(geschwister.Relative, child, NeffeBase.Objekt);
                        foreach (Relationship geschwisterKind in geschwister.Relative.Kinder)
                        {
                            AddRelative(geschwisterKind.Relative, child, CousinBase.Objekt);
                        }
                    }

                    // Beziehungen von "ego" zu Geschwistern und Kindern von Geschwistern von "child" herstellen
                    foreach (Relationship geschwister in child.AllSiblings)
                    {
                        // Only the child's siblings that are neither step nor half become ego's
                        // children too. For example, if child C has a full sister S with a son K,
                        // ego gets S as a child and K as a grandchild.
                        if (IstStief(geschwister.Role))
                            continue;
                        if (IstHalb(geschwister.Role))
                            continue;
                        AddRelative(ego, geschwister.Relative, Kind.Objekt);
                        foreach (Relationship geschwisterKind in geschwister.Relative.Kinder)
                        {
                            AddRelative(ego, geschwisterKind.Relative, Enkelkind.Objekt);
                        }
                    }

                    // Beziehung vom Partner von "child" zu "ego" herstellen
                    if (child.CurrentPartner != null)
                    {
                        // Only the child's current partner gets ego as Schwiegereltern.
                        AddRelative(child.CurrentPartner, ego, Schwiegereltern.Objekt);
                    }

                    // Beziehungen von "child" zu den Geschwistern des aktuellen Partners von "ego" herstellen
                    if (ego.CurrentPartner != null)
                    {
                        foreach (Relationship geschwister in ego.CurrentPartner.AllSiblings)
                        {
                            // The siblings of ego's current partner become the child's OnkelBase,
                            // even when that partner is not the child's parent.
                            AddRelative(child, geschwister.Relative, OnkelBase.Objekt);
                        }
                    }

                    // Eltern als vergangene Partner zu "ego" hinzufügen (falls nicht schon vorhanden)
                    if (child.BiologicalMother != null &&
                        child.BiologicalMother != ego &&
                        child.BiologicalMother.Geschlecht != ego.Geschlecht &&
                        !WasPrevoiusPartner(ego, child.BiologicalMother))
                    {
                        // The child's mother becomes ego's partner when she is a different person
                        // of a different Geschlecht and not already a former partner. For example,
                        // father F adding child C with mother M calls F.AddPartner(M, C's birth
                        // time). A mother adding her own child skips this branch, because
                        // BiologicalMother equals ego. The partner link is flagged implicit
                        // through the PartnerContext created for this using block.
                        using (PartnerContext eventTimeContext = PartnerContext.Create())
                        {
                            PartnerContext.SetImplicit(true);
                            ego.AddPartner(child.BiologicalMother, PersonEventHelper.EventTimeNullable(child.Birth));
                        }
                    }
                    if (child.BiologicalFather != null &&
                        child.BiologicalFather != ego &&
                        child.BiologicalFather.Geschlecht != ego.Geschlecht &&
                        !WasPrevoiusPartner(ego, child.BiologicalFather))
                    {
                        // The same rule applies to the child's biological father, so a mother
                        // adding her child gets the father as a partner.
                        using (PartnerContext eventTimeContext = PartnerContext.Create())
                        {
                            PartnerContext.SetImplicit(true);
                            ego.AddPartner(child.BiologicalFather, PersonEventHelper.EventTimeNullable(child.Birth));
                        }
                    }

                    // Geschwisterbeziehungen von "child" zu den Kindern von "ego" herstellen
                    foreach (Relationship kind in ego.Kinder)
                    {
                        // Every child of ego is paired with the new child. If the new child itself
                        // appears in ego.Kinder, VerknuepfeGeschwister returns at its self check.
                        VerknuepfeGeschwister(child, kind);
                    }

                    // Beziehungen von "ego" zu den Kindern von "child" herstellen
                    foreach (Relationship kind in child.Kinder)
                    {
                        // Only the children the child already has at this point become ego's
                        // grandchildren.
                        AddRelative(ego, kind.Relative, Enkelkind.Objekt);
                    }

                    return;
                }
            }

            /// <summary>
            /// Links ego to a grandparent and, when the grandparent is a Person with a current
            /// partner, to that partner too, without checking the partner. The warning fires only
            /// if the grandparent neither is nor could be a parent of either of ego's biological
            /// parents; a missing parent counts as no match.
            /// </summary>
            private void AddGrandParent(IPerson ego, IPerson grandParent, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    if (PlausiChecks)
                    {
                        bool grandParentOChild = ego.BiologicalMother != null && grandParent.IsParentOf(ego.BiologicalMother);
                        bool grandParentUChild = ego.BiologicalFather != null && grandParent.IsParentOf(ego.BiologicalFather);
                        if (!grandParentOChild && !grandParentUChild)
                        {
                            bool grandParentOKind = ego.BiologicalMother != null && grandParent.CanBeParentOf(ego.BiologicalMother, context);
                            bool grandParentUKind = ego.BiologicalFather != null && grandParent.CanBeParentOf(ego.BiologicalFather, context);
                            if (!grandParentOKind && !grandParentUKind)
                            {
                                WarnFormatOnce("Die Person {0} ist als Grosselternteil von {1} nicht plausibel",
                                    grandParent.Name, ego.Name);
                            }
                        }
                    }

                    AddRelative(ego, grandParent, Grosseltern.Objekt);
                    // An IPerson that is not a Person has no partner propagated.
                    Person personGrandParent = grandParent as Person;
                    if (personGrandParent != null && personGrandParent.CurrentPartner != null)
                    {
                        AddRelative(ego, personGrandParent.CurrentPartner, Grosseltern.Objekt);
                    }
                }
            }

            /// <summary>
            /// Adds the GrossOnkelBase link, plus the same role for that person's current partner
            /// when the IPerson is a Person.
            /// </summary>
            private void GrossOnkelBaseHinzufuegen(IPerson ego, IPerson grossonkelbase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, grossonkelbase, GrossOnkelBase.Objekt);
                    Person personGrossonkelbase = grossonkelbase as Person;
                    if (personGrossonkelbase != null && personGrossonkelbase.CurrentPartner != null)
                    {
                        AddRelative(ego, personGrossonkelbase.CurrentPartner, GrossOnkelBase.Objekt);
                    }
                }
            }

            /// <summary>
            /// Adds the OnkelBase link for the person and for their current partner. Every child of
            /// that person becomes ego's CousinBase, but children of the partner alone are not
            /// included.
            /// </summary>
            private void OnkelBaseHinzufuegen(IPerson ego, IPerson onkelbase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, onkelbase, OnkelBase.Objekt);
                    Person personOnkelbase = onkelbase as Person;
                    if (personOnkelbase != null && personOnkelbase.CurrentPartner != null)
                    {
                        AddRelative(ego, personOnkelbase.CurrentPartner, OnkelBase.Objekt);
                    }

                    foreach (Relationship cousin in onkelbase.Kinder)
                    {
                        AddRelative(ego, cousin.Relative, CousinBase.Objekt);
                    }
                }
            }

            /// <summary>
            /// Adds only the single CousinBase link and derives nothing from it.
            /// </summary>
            private void CousinBaseHinzufuegen(IPerson ego, IPerson cousinbase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, cousinbase, CousinBase.Objekt);
                }
            }

            /// <summary>
            /// Here the propagation runs from ego's side: ego's current partner, not the
            /// relative's, also gets the NeffeBase link.
            /// </summary>
            private void NeffeBaseHinzufuegen(IPerson ego, IPerson neffebase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, neffebase, NeffeBase.Objekt);
                    Person personEgo = ego as Person;
                    if (personEgo != null && personEgo.CurrentPartner != null)
                    {
                        AddRelative(personEgo.CurrentPartner, neffebase, NeffeBase.Objekt);
                    }
                }
            }

            /// <summary>
            /// Has the same shape as NeffeBaseHinzufuegen: ego and ego's current partner both get
            /// the GrossNeffeBase link.
            /// </summary>
            private void GrossNeffeBaseHinzufuegen(IPerson ego, IPerson grossneffebase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, grossneffebase, GrossNeffeBase.Objekt);
                    Person personEgo = ego as Person;
                    if (personEgo != null && personEgo.CurrentPartner != null)
                    {
                        AddRelative(personEgo.CurrentPartner, grossneffebase, GrossNeffeBase.Objekt);
                    }
                }
            }

            /// <summary>
            /// Links ego and ego's current partner to schwagerbase. It then makes schwagerbase's
            /// children ego's NeffeBase, and gives each of ego's children schwagerbase as
            /// OnkelBase.
            /// </summary>
            private void SchwagerBaseHinzufuegen(IPerson ego, IPerson schwagerbase, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, schwagerbase, SchwagerBase.Objekt);
                    Person personEgo = ego as Person;
                    // The partner is skipped when already a sibling of schwagerbase, so no one is
                    // made SchwagerBase of their own sibling.
                    if (personEgo != null && personEgo.CurrentPartner != null && !personEgo.CurrentPartner.IsSiblingOf(schwagerbase))
                    {
                        AddRelative(personEgo.CurrentPartner, schwagerbase, SchwagerBase.Objekt);
                    }

                    // Auch noch die Nichten/Neffen dazu nehmen
                    foreach (Relationship geschwisterKind in schwagerbase.Kinder)
                    {
                        AddRelative(
                            ego,
                            geschwisterKind.Relative, NeffeBase.Objekt);
                    }

                    // Auch noch Onkel/Tanten zu den Kindern von "ego" hinzufügen
                    foreach (Relationship kind in ego.Kinder)
                    {
                        AddRelative(kind.Relative, schwagerbase, OnkelBase.Objekt);
                    }
                }
            }

            /// <summary>
            /// Adds only the one Enkelkind link and derives nothing further.
            /// </summary>
            private void EnkelkindHinzufuegen(IPerson ego, IPerson enkelkind, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, enkelkind, Enkelkind.Objekt);
                }
            }

            /// <summary>
            /// Adds only the one Schwiegerkind link and derives nothing further.
            /// </summary>
            private void SchwiegerkindHinzufuegen(IPerson ego, IPerson schwiegerkind, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, schwiegerkind, Schwiegerkind.Objekt);
                }
            }

            /// <summary>
            /// When the IPerson is a Person, its current partner is added as a second
            /// Schwiegereltern link.
            /// </summary>
            private void SchwiegerelternHinzufuegen(IPerson ego, IPerson schwiegerelternteil, RelationRoleContext context)
            {
                using (Tracer t = LogManager.GetTracer(Logger.Logger))
                {
                    AddRelative(ego, schwiegerelternteil, Schwiegereltern.Objekt);
                    Person personSchwiegerelternteil = schwiegerelternteil as Person;
                    if (personSchwiegerelternteil != null && personSchwiegerelternteil.CurrentPartner != null)
                    {
                        AddRelative(ego, personSchwiegerelternteil.CurrentPartner, Schwiegereltern.Objekt);
                    }
                }
            }

            /// <summary>
            /// Gives ego a parent link to geschwisterEltern, and gives geschwister that parent's
            /// siblings as OnkelBase. A null parent does nothing. In the Stief context the
            /// step-parent link is made only when the parent's current partner is one of ego's
            /// biological parents; otherwise the method returns before the uncle loop. In the Halb
            /// context no parent link is made, but the uncle loop still runs.
            /// </summary>
            private void VerknuepfeGeschwisterUndEltern(
                IPerson ego, IPerson geschwister, RelationRoleContext context, IPerson geschwisterEltern)
            {
                if (geschwisterEltern == null)
                    return;

                if (context == RelationRoleContext.Stief)
                {
                    if (geschwisterEltern.CurrentPartner == null ||
                       (geschwisterEltern.CurrentPartner != ego.BiologicalMother &&
                        geschwisterEltern.CurrentPartner != ego.BiologicalFather))
                        return;
                    AddRelative(ego, geschwisterEltern, verwandschaft.eltern.Eltern.StiefElternObjekt);
                }
                else if (context != RelationRoleContext.Halb)
                {
                    AddRelative(ego, geschwisterEltern, verwandschaft.eltern.Eltern.Objekt);
                }
                                    
                foreach (Relationship geschwistergeschwister in geschwisterEltern.AllSiblings)
                {
                    AddRelative(geschwister, geschwistergeschwister.Relative, OnkelBase.Objekt);
                }
            }

            /// <summary>
            /// Follows the same rules as VerknuepfeGeschwisterUndEltern, applied to one person. The
            /// step-parent link is made only when eltern's current partner is a biological parent
            /// of geschwister. There is no parent link for Halb, and a plain parent link otherwise.
            /// </summary>
            private void VerknuepfeElternUndGeschwister(IPerson geschwister, RelationRoleContext context, IPerson eltern)
            {
                if (eltern == null)
                    return;

                if (context == RelationRoleContext.Stief)
                {
                    if (eltern.CurrentPartner == null || 
                       (eltern.CurrentPartner != geschwister.BiologicalMother &&
                        eltern.CurrentPartner != geschwister.BiologicalFather))
                        return;
                    AddRelative(geschwister, eltern, verwandschaft.eltern.Eltern.StiefElternObjekt);
                }
                else if (context != RelationRoleContext.Halb)
                {
                    AddRelative(geschwister, eltern, verwandschaft.eltern.Eltern.Objekt);
                }
            
                foreach (Relationship elterngeschwister in eltern.AllSiblings)
                {
                    // A person listed among the parent's own siblings is not made their own
                    // OnkelBase.
                    if (elterngeschwister.Relative == geschwister)
                        continue;

                    AddRelative(geschwister, elterngeschwister.Relative, OnkelBase.Objekt);
                }
            }

            /// <summary>
            /// Classifies the pair by their biological parents, compared by reference, and adds
            /// exactly one sibling link. One shared parent gives half siblings, no shared parent
            /// gives step siblings, and both shared gives full siblings. Two persons whose fathers
            /// are both null and whose mothers match count as full siblings, because null equals
            /// null.
            /// </summary>
            private void VerknuepfeGeschwister(IPerson ego, Relationship geschwister)
            {
                if (geschwister.Relative == ego)
                    return;

                // Dies macht einen Fehler bei möglichen Geschwistern mit undefinierten Eltern
                if (Settings.FastRelationEngine)
                {
                    // With the fast engine on, a missing parent on either side means no link of
                    // any kind is made.
                    if (geschwister.Relative.BiologicalMother == null ||
                        geschwister.Relative.BiologicalFather == null ||
                        ego.BiologicalMother == null ||
                        ego.BiologicalFather == null)
                        return;
                }

                // Forced pairs skip the parent comparison, and AddRelative is called with no role
                // object.
                if (ControllerAddRelations.IsForce(ego as Person, geschwister.Relative))
                {
                    AddRelative(ego, geschwister.Relative, null);
                    return;
                }

                if (ego.BiologicalMother != geschwister.Relative.BiologicalMother ||
                   ego.BiologicalFather != geschwister.Relative.BiologicalFather)
                {
                    // This is reached when at least one parent differs, and it links only when
                    // exactly one parent is shared. For example, the same mother M with fathers F1
                    // and F2 gives half siblings.
                    if (ego.BiologicalMother == geschwister.Relative.BiologicalMother ||
                        ego.BiologicalFather == geschwister.Relative.BiologicalFather)
                        AddRelative(ego, geschwister.Relative, Geschwister.HalbGeschwisterObjekt);
                }

                if (ego.BiologicalMother != geschwister.Relative.BiologicalMother &&
                   ego.BiologicalFather != geschwister.Relative.BiologicalFather)
                {
                    // Both parents differ here, for example mothers M1 and M2 and fathers F1 and
                    // F2.
                    AddRelative(ego, geschwister.Relative, Geschwister.StiefGeschwisterObjekt);
                }

                //Leibliche Geschwister laufen gesondert hier
                if (ego.BiologicalMother == geschwister.Relative.BiologicalMother &&
                    ego.BiologicalFather == geschwister.Relative.BiologicalFather)
                {
                    AddRelative(ego, geschwister.Relative, Geschwister.GeschwisterObjekt);
                }
            }
        }

    }
}
