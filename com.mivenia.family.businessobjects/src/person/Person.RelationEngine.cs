/*
 * Builds the web of family relationships between two persons. AddRelative stores one relationship
 * from ego to a relative and then calls a backlink delegate that records the converse relationship
 * on the relative's side, which in turn calls AddRelative for further relatives.
 * VerwandschaftsrolleKonkretisieren turns the requested role into a concrete singleton role
 * (plain, step or half) from the biological parents of both persons, and picks the matching
 * backlink delegate and context. AddParent and GeschwisterHinzufuegen are two such backlinks and
 * spread a new parent or sibling link to grandparents, siblings, uncles, cousins, in-laws, nephews
 * and descendants. ControllerAddRelations brackets AddRelative with Process and Finish and can
 * mark pairs as forced, while the Update, FastRelations and PlausiChecks settings decide how much
 * of this chain runs.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.partners;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase.grossOnkelBase;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase.grossNeffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.businessobjects.person {
	public partial class Person
	{
        public partial class RelationEngine
        {
            #region Add/Remove Ego Relation
            /// <summary>
            /// Fuege <paramref name="verwandter"/> die Rolle eines Verwandten von <paramref name="ego"/> hinzu.
            /// Die unterliegenden Ebenen, wie die Eltern/Grosseltern/Partner/Geschwisterbeziehungen. werden gefuellt.
            /// </summary>
            /// <param name="rolle">
            /// Auszufuehrende Rolle
            /// </param>
            public bool AddRelative(IPerson ego, IPerson verwandter, RoleOfRelationship rolle) {
                using (LogManager.GetTracer(Logger.Logger))
                {

                    // Both arguments are expected to be concrete Person instances; besides the
                    // asserts, the null test combined with ControllerAddRelations.Process below
                    // makes the method return false for a non-Person argument.
                    var egoAsPerson = ego as Person;
                    var verwandterAsPerson = verwandter as Person;
                    Assert.AssertNotNull(egoAsPerson, "ego");
                    Assert.AssertNotNull(verwandterAsPerson, "verwandter");
                    // Ancestry guards run before ControllerAddRelations is consulted. A parent or
                    // grandparent role is refused with a warning and false when
                    // ego.IsDescendantOf(verwandter) holds, and a child or grandchild role when
                    // ego.IsAncestorOf(verwandter) holds. A null rolle passes both checks because
                    // the is tests fail on null.
                    if((rolle is Eltern) || (rolle is Grosseltern)) {
                        if (ego.IsDescendantOf(verwandter)) {
                            Logger.Warn("Es kann kein Nachkomme als (Groß-)Elternteil definiert werden");
                            return false;
                        }
                    }
                    if ((rolle is Kind) || (rolle is Enkelkind)) {
                        if (ego.IsAncestorOf(verwandter)) {
                            Logger.Warn("Es kann kein Vorfahre als Kind oder Enkel definiert werden");
                            return false;
                        }
                    }
                    // A false answer from Process ends the call before any relationship is
                    // touched, and in that case Finish is not called.
                    if (egoAsPerson == null || verwandterAsPerson == null || (ControllerAddRelations.Process(egoAsPerson, verwandterAsPerson) == false)) 

                    {
                        return false;
                    }
                    // removed records whether an existing link was dropped below; update mode
                    // relies on it.
                    bool removed = false;

                    RelationRoleContext context; 
                    RelationBacklinkDelegate backlinkDelegate;

                    // A null rolle means an update of an existing link: the stored role is
                    // concretized again from the current parents and reduced with BasicRole to its
                    // basic form. The next step concretizes that basic role once more and
                    // overwrites the context and delegate from this first pass.
                    RoleOfRelationship basicRole = rolle;
                    if (rolle == null)
                    {
                        // Update
                        var oldRelation = ego.FindRelationshipWith(verwandter);

                        Assert.AssertNotNull(oldRelation, "verwandschaft darf bei Update nicht null sein");

                        basicRole = BasicRole(VerwandschaftsrolleKonkretisieren(ego, verwandter, oldRelation.Role, out context, out backlinkDelegate));
                    }


                    // rolle now describes the relative from ego's side as a concrete singleton.
                    // For example, a Kind request becomes Kind.StiefKindObjekt when ego is male
                    // and the relative's biological father is someone other than ego.
                    rolle = VerwandschaftsrolleKonkretisieren(ego, verwandter, basicRole, out context, out backlinkDelegate);

                    // Under FastRelations an existing link is normally kept as is. The exception
                    // is a sibling link whose half or step flag differs from the newly computed
                    // one, for example a stored full sibling that now resolves to
                    // HalbGeschwisterObjekt. In that case, as always without FastRelations, the
                    // old link is removed and replaced.
                    if (ContainsRelationship(ego, verwandter)) {
                        var role = ego.FindRelationshipWith(verwandter).Role;
                        bool special = (rolle is Geschwister) && (role is Geschwister) && ((rolle.Half != role.Half) || (rolle.Step != role.Step));
                        if (FastRelations && !special){
                            ControllerAddRelations.Finish(egoAsPerson, verwandterAsPerson);
                            return true;
                        }

                        RemoveVerwandtschaft(ego, verwandter);
                        removed = true;
                    }
                    // Outside update mode the relationship is always stored. In update mode it is
                    // stored only when an old one was just removed, so an update never creates a
                    // relationship that did not already exist.
                    if (!Update || (Update & removed)) {
                        ego.AddRelationship(new Relationship
                                                ((IPerson)egoAsPerson, verwandterAsPerson, rolle));
                        ((Person)ego).OnPersonRelationTouched();
                    }
                    // Parent age and sibling-versus-parent plausibility checks run after storing,
                    // with the concrete role.
                    if (PlausiChecks) {
                        egoAsPerson.PruefungAlterEltern(rolle);
                        egoAsPerson.PruefungGeschwisternUndEltern(verwandter, rolle);
                    }


                    // When not in 'Add' Context, return 
                    if (Update || ControllerAddRelations.IsForce(egoAsPerson,verwandterAsPerson)) {
                        // In update mode, and for pairs registered with
                        // ControllerAddRelations.Force, the call ends after the storing step. No
                        // partner activation, backlink or change notification follows.
                        ControllerAddRelations.Finish(egoAsPerson, verwandterAsPerson);
                        return true;
                    }



                    // A partner role also activates the partnership, using the date held by
                    // PartnerContext.
                    if (rolle is PartnerBase) {
                        ego.AddPartner(verwandter, PartnerContext.GetDate());
                    }


                    
                    /*
                     * Egos lineare Beziehung übertragen auf Verwandter.
                     * Z. B.
                     * ego.Kinder.Add(verwandter) => verwandter.Eltern.Add(ego)         
                    */
                    

                    backlinkDelegate (verwandter, ego, context);

                    ((Person)ego).OnPersonChange();

                    // The backlink above is called with the arguments swapped, so the delegate
                    // sees the relative as its ego and records ego in the converse role. A Kind
                    // role, for instance, runs AddParent(verwandter, ego, context). Finish closes
                    // the Process bracket only after this whole cascade has run.
                    ControllerAddRelations.Finish(egoAsPerson, verwandterAsPerson);

                    return true;
                }
            }

            /// <summary>
            /// Concretizes role for the pair and returns one of the shared role singletons. It sets
            /// backlinkDelegate to the method that writes the converse link, and sets context to
            /// Stief, Halb or Normal from the result. The type checks run in sequence on the
            /// already replaced role, and the assert at the end rejects a role that none of them
            /// matched.
            /// </summary>
            private RoleOfRelationship VerwandschaftsrolleKonkretisieren(IPersonData ego, IPersonData relative, RoleOfRelationship role, 
                out RelationRoleContext context, out RelationBacklinkDelegate backlinkDelegate)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    // SubstantiateGender is applied to the incoming role object before it is
                    // replaced by a singleton below.
                    role.SubstantiateGender(ego, relative);
                    /*
                     * 
                     * Setzt den Geschlecht- und den IstStief-Wert der Objektbeziehung (Z. B. eine Kind-Beziehung wird zu
                     * Mutter-, Vater- und Stiefbeziehung).
                     * 
                     */
                    bool andererPersonenteil;
                    bool personenteil;


                    backlinkDelegate = null;

                    // Decides which biological parent slot a new parent would occupy; it is only
                    // read together with role is Eltern.
                    bool neuerElternteilIstVater = relative.Geschlecht == Gender.Male;

                    // True when ego's parent slot for this parent role is already filled: either
                    // both biological parents are set, or the slot matching the relative's gender
                    // is set.
                    if ((ego.BiologicalMother != null && ego.BiologicalFather != null)
                        || (ego.BiologicalMother != null && role is Eltern && !neuerElternteilIstVater)
                        || (ego.BiologicalFather != null && role is Eltern && neuerElternteilIstVater)
                        ) {
                        andererPersonenteil = true;
                    }
                    else {
                        andererPersonenteil = false;
                    }

                    // The same test on the relative's side.
                    if ((relative.BiologicalMother != null && relative.BiologicalFather != null)
                        || (relative.BiologicalMother != null && role is Eltern && !neuerElternteilIstVater)
                        || (relative.BiologicalFather != null && role is Eltern && neuerElternteilIstVater)
                        ) {
                        personenteil = true;
                    }
                    else {
                        personenteil = false;
                    }

				bool istStiefBeziehung;
				// Ego's side is a step relation when that slot is filled and the relative is
				// neither biological parent, or when the matching slot holds someone else.
				// Example: ego's mother is A and a woman B is added as parent; the mother slot is
				// taken by A, so B becomes a step parent.
				if (
						andererPersonenteil &&
						(
							!(
								ego.BiologicalMother == relative ||
								ego.BiologicalFather == relative
							) ||
							ego.BiologicalMother != null && role is Eltern && !neuerElternteilIstVater && ego.BiologicalMother != relative ||
							ego.BiologicalFather != null && role is Eltern && neuerElternteilIstVater && ego.BiologicalFather != relative
						)
					) {
					istStiefBeziehung = true;
				} else {
					istStiefBeziehung = false;
				}

				bool personenteilIstStief;
				// && binds tighter than ||, so this reads as three alternatives. The last two need
				// role is Eltern, so in the Kind branch, the only reader, the value reduces to:
				// the relative has both biological parents and neither of them is ego.
				if (
						personenteil && 
						relative.BiologicalMother != ego && 
						relative.BiologicalFather != ego ||
						relative.BiologicalMother != ego && role is Eltern && !neuerElternteilIstVater || 
						relative.BiologicalFather != ego && role is Eltern && neuerElternteilIstVater
					) {
					personenteilIstStief = true;
                    }
                    else {
                        personenteilIstStief = false;
                    }

                    
                    // Step siblings need at least one side with both biological parents, at least
                    // one parent on each side, and both different mothers and different fathers.
                    // Example: ego has mother A and father B, and the relative has only mother C.
                    // A differs from C and B from null, so they are step siblings.
                    bool istStiefGeschwister = (ego.BiologicalMother != null && ego.BiologicalFather != null || relative.BiologicalMother != null && relative.BiologicalFather != null) &&
                        (ego.BiologicalMother != null || ego.BiologicalFather != null) && (relative.BiologicalMother != null || relative.BiologicalFather != null) && 
                        (ego.BiologicalMother != relative.BiologicalMother) &&
                        (ego.BiologicalFather != relative.BiologicalFather);

                    // A step flag already set on the requested Eltern role wins over the computed
                    // value; AddChild will record ego as a child of the relative.
                    if (role is Eltern)
                    {
                        var elternRelationship = role as Eltern;
                        istStiefBeziehung = istStiefBeziehung || elternRelationship.IstStiefEltern;
                        role = istStiefBeziehung
                                    ? verwandschaft.eltern.Eltern.StiefElternObjekt
                                    : verwandschaft.eltern.Eltern.Objekt;
                        backlinkDelegate = AddChild;
                    }
                    // These roles have no step or half variant and map straight to their singleton
                    // and converse backlink.
                    if (role is Grosseltern) {role = Grosseltern.Objekt; backlinkDelegate = EnkelkindHinzufuegen;}
                    if (role is OnkelBase) {role = OnkelBase.Objekt; backlinkDelegate = NeffeBaseHinzufuegen;}
                    if (role is GrossOnkelBase) {role = GrossOnkelBase.Objekt; backlinkDelegate = GrossNeffeBaseHinzufuegen;}

                    if (role is Geschwister)
                    {
                        var geschwisterRelationship = role as Geschwister;
                        istStiefGeschwister = istStiefGeschwister || geschwisterRelationship.IstStiefGeschwister;
                        bool istHalbGeschwister;
                        // While ControllerRemoveRelations is active, parents are compared as they
                        // are, so a missing parent on one side counts as different. Otherwise all
                        // four biological parents must be set before mismatching parents make the
                        // link half. A half flag on the requested role is ORed in either way.
                        if (ControllerRemoveRelations.IsActive)
                            istHalbGeschwister = (ego.BiologicalMother != relative.BiologicalMother && ego.BiologicalFather == relative.BiologicalFather) ||
							                     (ego.BiologicalMother == relative.BiologicalMother && ego.BiologicalFather != relative.BiologicalFather) ||
							                     geschwisterRelationship.IstHalbGeschwister;
                        else
                            istHalbGeschwister = (ego.BiologicalMother != null && ego.BiologicalFather != null && relative.BiologicalMother != null && relative.BiologicalFather != null) &&
                                                ((ego.BiologicalMother != relative.BiologicalMother && ego.BiologicalFather == relative.BiologicalFather) ||
                                                     (ego.BiologicalMother == relative.BiologicalMother && ego.BiologicalFather != relative.BiologicalFather)) ||
                                                     geschwisterRelationship.IstHalbGeschwister;

                        var egoPerson = ego as IPerson;
                        var relativePerson = relative as IPerson;

                        // Matching non-empty FatherId and MotherId on both persons clear the half
                        // flag again, even if the flag came from the requested role.
                        if (egoPerson != null && relativePerson != null) 
                        {
                            if ((egoPerson.FatherId != Guid.Empty) && (egoPerson.MotherId != Guid.Empty) && (egoPerson.FatherId == relativePerson.FatherId) && (egoPerson.MotherId == relativePerson.MotherId)) 
                            {
                                istHalbGeschwister = false;
                            }
                        }

                        // Step takes precedence over half, and half over full.
                        role = istStiefGeschwister
                                    ? Geschwister.StiefGeschwisterObjekt
                                    : istHalbGeschwister
                                        ? Geschwister.HalbGeschwisterObjekt
                                        : Geschwister.GeschwisterObjekt;
                        backlinkDelegate = GeschwisterHinzufuegen;
                                    

                    }
                    // Cousin, nephew, great-nephew and brother-in-law roles map to singletons, and
                    // the backlink writes the converse role; for example NeffeBase leads to
                    // OnkelBaseHinzufuegen.
                    if (role is CousinBase) {role = CousinBase.Objekt; backlinkDelegate = CousinBaseHinzufuegen;}
                    if (role is NeffeBase) {role = NeffeBase.Objekt; backlinkDelegate = OnkelBaseHinzufuegen;}
                    if (role is GrossNeffeBase) {role = GrossNeffeBase.Objekt; backlinkDelegate = GrossOnkelBaseHinzufuegen;}
                    if (role is SchwagerBase) {role = SchwagerBase.Objekt; backlinkDelegate = SchwagerBaseHinzufuegen;}

                    // A child becomes a step child in three cases: the relative-side value
                    // computed above says so; a male ego is not the child's existing biological
                    // father, or a female ego is not the existing mother; or the requested role is
                    // already flagged as a step child.
                    if (role is Kind)
                    {
                        var kind = role as Kind;

                        bool vaterKeineMutter = (ego.Geschlecht == Gender.Male && relative.BiologicalFather != null && relative.BiologicalFather != ego);
                        bool muttertKeineVater = (ego.Geschlecht == Gender.Female && relative.BiologicalMother != null && relative.BiologicalMother != ego);
                        personenteilIstStief = personenteilIstStief || vaterKeineMutter || muttertKeineVater || kind.IstStiefKind;
                        role = personenteilIstStief
                                    ? Kind.StiefKindObjekt
                                    : Kind.Objekt;
                        backlinkDelegate = AddParent;

                    }
                    // Grandchild, child-in-law, partner and parent-in-law roles map to singletons
                    // with their converse backlinks.
                    if (role is Enkelkind) {role = Enkelkind.Objekt; backlinkDelegate = AddGrandParent;}
                    if (role is Schwiegerkind)
                    {
                        role = Schwiegerkind.Objekt; backlinkDelegate = SchwiegerelternHinzufuegen;
                    }

                    if (role is PartnerBase)
                    {
                        role = PartnerBase.PartnerObjekt;
                        backlinkDelegate = PartnerBaseHinzufuegen;
                    }
                    if (role is Schwiegereltern) {role = Schwiegereltern.Objekt; backlinkDelegate = SchwiegerkindHinzufuegen;}
                    // Any role type not handled above leaves the delegate null and fails this
                    // assert.
                    Assert.AssertNotNull(backlinkDelegate, "backlinkDelegate darf nicht null sein");

                    // The context comes from the final singleton and is passed to the backlink,
                    // which uses it to choose the step or half variant of the converse role.
                    context = IstStief(role)
                                           ? RelationRoleContext.Stief
                                           : IstHalb(role)
                                              ? RelationRoleContext.Halb
                                              : RelationRoleContext.Normal;

                    return role;
                }
            }

            #endregion Add/Remove Ego Relation

            #region Partner

            /// <summary>
            /// Partner activation and removal are handled entirely by PartnerActivation.
            /// </summary>
            public void AddPartner(IPerson ego, IPerson partner, IEventTime date)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    PartnerActivation.ActivateNew(ego, partner, date);
                }
            }

            public bool RemovePartner(IPerson ego, IPerson partner)
            {
                return PartnerActivation.Remove(ego, partner);
            }

            /// <summary>
            /// Reads the active state from ego's own partner info, which is why ego must be a
            /// Person rather than any IPerson.
            /// </summary>
            public bool IsActivePartner(Person ego, IPerson partner)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    return ego._partnerInfos.IsActivPartner(partner);
                }
            }

            /// <summary>
            /// Scans every stored partner relationship by reference, so active and inactive
            /// partners both count; an empty list gives false.
            /// </summary>
            public bool IsPartner(IPersonData ego, IPerson partner)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
                    foreach (PartnerRelationship partnerRelationship in ego.Partner) {
                        if (partnerRelationship.Relative == partner) {
                            return true;
                        }
                    }
                    return false;
                }
            }

            /// <summary>
            /// True only if ego is a Person, holds a PartnerBase relationship with person, and its
            /// partner info marks person as inactive. Any other ego yields false.
            /// </summary>
            private static bool WasPrevoiusPartner(IPerson ego, IPerson person)
            {
                foreach (PartnerRelationship partnerRelationship in ((IPersonData)ego).Partner) {
                    if (partnerRelationship.Relative == person && partnerRelationship.Role is PartnerBase) {
                        var egoAsPerson = ego as Person;
                        if (egoAsPerson != null && egoAsPerson._partnerInfos.IsInactivPartner(person)) {
                            return true;
                        }
                    }
                }
                return false;
            }

            #endregion Partner

            #region Backlink Relations of ego but behind verwandter

			/// <summary>
			/// Backlink for a Kind role. Here ego is the child and parent is the person that called
			/// AddRelative. The parent link is stored first and then spread to the rest of the
			/// family; the method returns early if storing fails.
			/// </summary>
			private void AddParent(IPerson ego, IPerson parent, RelationRoleContext context){
                using (LogManager.GetTracer(Logger.Logger))
                {
				// No warning is given in step context, when the link already exists, or when
				// CanBeParentOf accepts it.
				if (PlausiChecks && !parent.IsParentOf(ego) && !parent.CanBeParentOf(ego, context) && context != RelationRoleContext.Stief) {
					WarnFormatOnce("Die Person {0} ist als Kind von {1} nicht plausibel",
								   ego.Name,
								   parent.Name
						);
				}
				// The child's side gets the step or plain parent role, according to the context
				// passed from the concretized Kind role.
				if (!AddRelative(ego, parent, context == RelationRoleContext.Stief
                                                             ? verwandschaft.eltern.Eltern.StiefElternObjekt
                                                             : verwandschaft.eltern.Eltern.Objekt)) {
					return;
				}
				// The parent's biological parents become the child's grandparents; an empty slot
				// is passed on as null.
				VerknuepfeGrossElternteil(ego, parent.BiologicalMother);
				VerknuepfeGrossElternteil(ego, parent.BiologicalFather);
				// Only full siblings share the new parent: each gets it as a parent and each of
				// their children gets it as a grandparent. Step and half siblings are skipped.
				foreach (var geschwister in ego.AllSiblings) {
					if (IstStief(geschwister.Role) || IstHalb(geschwister.Role)) {
						continue;
					}
					AddRelative(geschwister.Relative, parent, verwandschaft.eltern.Eltern.Objekt);
					foreach (var enkel in geschwister.Relative.Kinder) {
						AddRelative(enkel.Relative, parent, Grosseltern.Objekt);
					}

				}
				// Siblings of the parent, and of the parent's current partner if one is set,
				// become uncles of the child, and their children become cousins.
				foreach (var onkel in parent.AllSiblings) {
					AddRelative(ego, onkel.Relative, OnkelBase.Objekt);
					foreach (var cousin in onkel.Relative.Kinder) {
						AddRelative(ego, cousin.Relative, CousinBase.Objekt);
					}
				}
				if (parent.CurrentPartner != null) {
					foreach (var onkel in parent.CurrentPartner.AllSiblings) {
						AddRelative(ego, onkel.Relative, OnkelBase.Objekt);
						foreach (var cousin in onkel.Relative.Kinder) {
							AddRelative(ego, cousin.Relative, CousinBase.Objekt);
						}
					}
				}

				// The child's partners get the parent as a parent-in-law.
				foreach (var anheirat in ego.Partner) {
					AddRelative(anheirat.Relative, parent, Schwiegereltern.Objekt);
				}
            // For a non-step parent link, the child's biological parents are made partners, dated
            // with the child's birth. This happens only when the mother has no current partner and
            // the two were not partners before, so an ended partnership is not revived.
            if (context!= RelationRoleContext.Stief) {
						                    var mother = ego.BiologicalMother;
                    var father = ego.BiologicalFather;

				if (mother != null && father != null && mother.CurrentPartner == null && !WasPrevoiusPartner(mother,father)) {
					mother.AddPartner(father, PersonEventHelper.EventTimeNullable(ego.Birth));
				}
            }
				// The child's own children get the parent as a grandparent.
				foreach (var groessereltern in ego.Kinder) {
					AddRelative(groessereltern.Relative, parent, Grosseltern.Objekt);
				}

				// Every child of the parent is linked to this child as a sibling. The pair is
				// first registered with Force, so an AddRelative for this pair stops after the
				// storing step instead of starting another backlink cascade.
				foreach (var geschwister in parent.Kinder) {
					ControllerAddRelations.Force(ego as Person, geschwister.Relative);
					VerknuepfeGeschwister(ego, geschwister);
				}
                }
			}

			/// <summary>
			/// Backlink for a sibling role. Here ego is the relative and geschwister is the person
			/// that called AddRelative. The converse sibling link is stored with the variant taken
			/// from context, then the parents, siblings, partners and descendants of both sides are
			/// connected.
			/// </summary>
			private void GeschwisterHinzufuegen(IPerson ego,IPerson geschwister,RelationRoleContext context)
            {
                using (LogManager.GetTracer(Logger.Logger))
                {
				        if (PlausiChecks && !geschwister.IsSiblingOf(ego) && !geschwister.CanBeSiblingOf(ego)) 
                        {
					        WarnFormatOnce("Die Person {0} ist als Geschwister von {1} nicht plausibel",
								        geschwister.Name,
								        ego.Name
						        );
                        }
				if (!AddRelative(ego, geschwister, context == RelationRoleContext.Stief
                                                             ? Geschwister.StiefGeschwisterObjekt
                                                             : context == RelationRoleContext.Halb
                                                                ? Geschwister.HalbGeschwisterObjekt
                                                                : Geschwister.GeschwisterObjekt)) {
					return;
                }
					// Each side's biological parents are linked to the other side; a missing
					// parent is passed on as null.
					VerknuepfeElternUndGeschwister(geschwister, context, ego.BiologicalMother);
					VerknuepfeElternUndGeschwister(geschwister, context, ego.BiologicalFather);

					VerknuepfeGeschwisterUndEltern(ego, geschwister, context, geschwister.BiologicalMother);
					VerknuepfeGeschwisterUndEltern(ego, geschwister, context, geschwister.BiologicalFather);
                // Nie fuer Stiefgeschwister
                if (context!= RelationRoleContext.Stief) {
					// Outside step context, the siblings of each side become siblings of the
					// other, with step siblings skipped. GeschwisterObjekt is only the basic role
					// here, because AddRelative concretizes it again into full, half or step from
					// the parents.
					foreach (var egoGeschwister in ego.AllSiblings) {
						if (IstStief(egoGeschwister.Role)) {
							continue;
						}
						AddRelative(geschwister, egoGeschwister.Relative, Geschwister.GeschwisterObjekt);
					}
					foreach (var geschwisterGeschwister in geschwister.AllSiblings) {
						if (IstStief(geschwisterGeschwister.Role)) {
							continue;
						}

						AddRelative(ego, geschwisterGeschwister.Relative, Geschwister.GeschwisterObjekt);
					}
				}

				// Partners of either side become brothers- or sisters-in-law of the other.
				foreach (var egoPartner in ego.Partner) {
					AddRelative(geschwister,egoPartner.Relative,SchwagerBase.Objekt);
				}
				foreach (var geschwisterPartner in geschwister.Partner) {
					AddRelative(ego,geschwisterPartner.Relative,SchwagerBase.Objekt);
				}
				// Ego's children and grandchildren get geschwister as uncle and great-uncle. In
				// turn, geschwister's children and grandchildren become ego's nephews and
				// great-nephews.
				foreach(var egosKind in ego.Kinder){
					AddRelative(egosKind.Relative,geschwister,OnkelBase.Objekt);
					foreach(var egosEnkel in egosKind.Relative.Kinder){
						AddRelative(egosEnkel.Relative,geschwister,GrossOnkelBase.Objekt);
					}
				}
				foreach (var geschwisterKind in geschwister.Kinder) {
					AddRelative(ego, geschwisterKind.Relative, NeffeBase.Objekt);
					foreach (var geschwisterEnkel in geschwisterKind.Relative.Kinder) {
						AddRelative(ego, geschwisterEnkel.Relative, GrossNeffeBase.Objekt);
					}
                       
				}
                }
            }

            #endregion Backlink Relations of ego but behind verwandter
        }
	}
}
