/*
 * Adds persons and their relatives to the diagram in mFlow and links them. It also handles the
 * relation combo boxes and the tree buttons. Each parameterless Show method expands the recently
 * selected person and every selected node through a per-person method, then lays the tree out
 * again only if the node count grew. The ...OfLastAddedPerson methods first set currentNode to
 * previousNode, the node created last, and then call those same methods. Per-person methods create
 * nodes through AddNodeForPerson, which keeps each person to one node through the paired maps
 * _nodesByPerson and _personsByNode. They connect nodes through AddLink, which allows one link per
 * pair of nodes in either direction. The combo box handlers choose an action by comparing the
 * chosen text with the resource strings that FillRelationChoices puts into the lists.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.icons;
using com.mivenia.family.resources;
using com.mivenia.family.service.extensions;
using com.mivenia.family.service.navigation;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog.bausteine;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Tree;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
    public partial class DlgGrafik : SimpleDialog, IDiagramService
    {
        /// <summary>
        ///     Shows all siblings of the selected persons.
        /// </summary>
        private void ShowSiblingsOfPerson()
        {
            // CountNodes is read before anything is added, so the test at the end can tell whether
            // this action created new nodes. The same snapshot, undo scope and relayout test recur
            // in each parameterless Show method below.
            int nodeCount = CountNodes;

            // All nodes and links added by this action are created inside one CombineOperations
            // scope on mFlow, and the per-person methods open their own scopes inside it.
            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    // The recently selected person is handled first and may come round again in
                    // the loop below if its node is selected too. The second pass adds nothing,
                    // because AddNodeForPerson returns existing nodes and AddLink skips pairs that
                    // are already linked.
                    ShowSiblingsOfPerson(this.PersonRecentlySelected);

                    foreach (Node node in SelectedNodes)
                    {
                        // _personsByNode maps a node back to its person; every node placed by AddPersonTo has
                        // an entry, so the lookup is expected to succeed for selected nodes.
                        IPerson person = _personsByNode[node];
                        ShowSiblingsOfPerson(person);
                    }

                    // Relayout happens only when nodes were added. With 5 nodes before and 7
                    // after, the tree is laid out again with MapOrientierung. If every sibling was
                    // already shown, the count stays 5 and node positions are left as they are,
                    // even if new links were drawn.
                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows the parents of the selected persons.
        /// </summary>
        private void ShowParentsOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    // Passing false keeps this to one generation: only the biological mother and
                    // father of each person are added, not their own parents.
                    ShowParentsOfPerson(this.PersonRecentlySelected, false);

                    foreach (Node node in SelectedNodes)
                    {
                        IPerson person = _personsByNode[node];
                        ShowParentsOfPerson(person, false);
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows the biological mother of the selected persons.
        /// </summary>
        private void ShowMotherOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    // Only the biological mother is added, and the person-based overload draws the
                    // link from the child's node to hers.
                    ShowMotherOfPerson(this.PersonRecentlySelected);

                    foreach (Node node in SelectedNodes)
                    {
                        IPerson person = _personsByNode[node];
                        ShowMotherOfPerson(person);
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows the biological father of the selected persons.
        /// </summary>
        private void ShowFatherOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    ShowFatherOfPerson(this.PersonRecentlySelected);

                    foreach (Node node in SelectedNodes)
                    {
                        IPerson person = _personsByNode[node];
                        ShowFatherOfPerson(person);
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows all children of the selected persons.
        /// </summary>
        private void ShowChildrenOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    // Passing false limits the expansion to direct children; with true the
                    // person-based overload would descend through every later generation.
                    ShowChildrenOfPerson(this.PersonRecentlySelected, false);

                    foreach (Node node in SelectedNodes)
                    {
                        IPerson person = _personsByNode[node];
                        ShowChildrenOfPerson(person, false);
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows partner and children of last added person.
        /// </summary>
        public void ShowPartnerAndChildrenOfLastAddedPerson()
        {
            // The last added node is saved because ShowPartnerAndChildrenOfPerson adds nodes and
            // so moves previousNode to a different node; the child expansion must start again from the
            // original person.
            Node lastAdded = previousNode;

            // Setting currentNode makes the last added node the one the parameterless Show methods treat
            // as recently selected.
            currentNode = previousNode;
            ShowPartnerAndChildrenOfPerson();

            // Restored to the saved node, not to previousNode, which now points at whatever was added last
            // during the partner step.
            currentNode = lastAdded;
            // ShowPartnerAndChildrenOfPerson itself only adds partners through
            // ShowPartnerOfPerson, so the children of the last added person come from this call.
            ShowChildrenOfPerson();
        }

        /// <summary>
        ///     Show children of last added person.
        /// </summary>
        public void ShowChildrenOfLastAddedPerson()
        {
            // Like the other ...OfLastAddedPerson methods, this relies on previousNode, which
            // AddNodeForPerson sets only when it creates a new node, not when it returns an
            // existing one.
            currentNode = previousNode;
            ShowChildrenOfPerson();
        }

        /// <summary>
        ///     Show parents of last added person.
        /// </summary>
        public void ShowParentsOfLastAddedPerson()
        {
            currentNode = previousNode;
            ShowParentsOfPerson();
        }

        /// <summary>
        ///     Show parents and siblings of last added person.
        /// </summary>
        public void ShowParentsAndSiblingsOfLastAddedPerson()
        {
            // Saved for the same reason as in ShowPartnerAndChildrenOfLastAddedPerson: adding the
            // parents moves previousNode away from the person whose siblings are wanted next.
            Node lastAdded = previousNode;

            currentNode = previousNode;
            ShowParentsOfPerson();

            currentNode = lastAdded;
            // Siblings are taken from the restored node, so they are the siblings of the last
            // added person, not of one of its parents.
            ShowSiblingsOfPerson();
        }

        /// <summary>
        ///     Show partner of last added person.
        /// </summary>
        public void ShowPartnerOfLastAddedPerson()
        {
            currentNode = previousNode;
            // Only the partner step runs here, so unlike ShowPartnerAndChildrenOfLastAddedPerson
            // no children are added.
            ShowPartnerAndChildrenOfPerson();
        }

        /// <summary>
        ///     Show friends of last added person.
        /// </summary>
        public void ShowFriendsOfLastAddedPerson()
        {
            currentNode = previousNode;
            ShowFriendsOfPerson();
        }

        /// <summary>
        ///     Shows all friends of selected person.
        /// </summary>
        private void ShowFriendsOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson person = this.PersonRecentlySelected;
                if (person != null)
                {
                    // Unlike the other parameterless methods, only the recently selected person is
                    // expanded; further selected nodes are not visited.
                    ShowFriendsOfPerson(this.PersonRecentlySelected);

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows the partner of the selected persons.
        /// </summary>
        private void ShowPartnerAndChildrenOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    // The partner of each person is added and linked; no children are added by
                    // this method.
                    ShowPartnerOfPerson(this.PersonRecentlySelected);
                    foreach (Node node in SelectedNodes)
                    {
                        IPerson person = _personsByNode[node];
                        ShowPartnerOfPerson(person);
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Shows all closer relatives of the selected persons.
        /// </summary>
        private void ShowCloseRelativesOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                IPerson selectedPerson = this.PersonRecentlySelected;
                if (selectedPerson != null)
                {
                    ShowCloseRelativesOfPerson(this.PersonRecentlySelected);

                    foreach (Node node in SelectedNodes)
                    {
                        IPerson person = _personsByNode[node];
                        ShowCloseRelativesOfPerson(person);
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        /// 	Shows partner and closer relatives of the selected persons, and the same for each of their closer relatives.
        /// </summary>
        private void ShowExtendedRelativesOfPerson()
        {
            int nodeCount = CountNodes;

            using (UndoManager.CombineOperations(mFlow))
            {
                // The recently selected person only gates the action; the expansion itself runs
                // over SelectedNodes.
                IPerson person = this.PersonRecentlySelected;
                if (person != null)
                {
                    foreach (Node node in this.SelectedNodes)
                    {
                        var selectedPerson = _personsByNode[node];
                        // For each selected person this shows the partner, then the close
                        // relatives of the person and of the current partner, and then the same
                        // for every close relative. It reaches the relatives of relatives and
                        // stops there: those are added but not expanded further.
                        ShowPartnerOfPerson(selectedPerson);
                        ShowCloseRelativesOfPerson(selectedPerson);

                        if (selectedPerson.CurrentPartner != null)
                        {
                            ShowCloseRelativesOfPerson(selectedPerson.CurrentPartner);
                        }

                        // CloseRelatives is read from the person object, not from the diagram, so
                        // relatives already shown are expanded again. Duplicates are prevented
                        // only by AddNodeForPerson and AddLink.
                        foreach (Relationship relative in selectedPerson.CloseRelatives)
                        {
                            ShowPartnerOfPerson(relative.Relative);
                            ShowCloseRelativesOfPerson(relative.Relative);

                            if (relative.Relative.CurrentPartner != null)
                            {
                                ShowCloseRelativesOfPerson(relative.Relative.CurrentPartner);
                            }
                        }
                    }

                    if (CountNodes > nodeCount)
                    {
                        layoutTree(default(DrawingStyle), MapOrientierung);
                    }
                }
            }
        }

        /// <summary>
        ///     Scrolls so that the selected node stands in the middle of the visible area.
        /// </summary>
        private void CenterItemInWindow()
        {
            // The centre of the node rectangle is scaled by the zoom, and half the client size is
            // subtracted. For a node at X 100 with width 80, the centre is 140; at zoom 1.5 that
            // is 210; with a client width of 400 the horizontal scroll position becomes 210 - 200
            // = 10. currentNode must be set before this is called.
            RectangleF rect = currentNode.Rect;
            mFlow.AutoScrollPosition = new Point((int)((rect.X + rect.Width / 2) * mFlow.Zoom.X) - mFlow.ClientSize.Width / 2,
                (int)((rect.Y + rect.Height / 2) * mFlow.Zoom.Y) - mFlow.ClientSize.Height / 2);
        }

        private Node AddNodeForPerson(IPerson toDrop, int x, int y)
        {
            // Shorthand that adds the person without linking it to the persons already shown.
            return AddNodeForPerson(toDrop, x, y, false);
        }

        /// <summary>
        ///     person zum Diagramm hinzufuegen
        /// </summary>
        private Node AddNodeForPerson(IPerson toDrop, int x, int y, bool autoLink)
        {
            // A null person, such as a missing mother or partner, yields null and no node, so
            // callers can pass optional relatives straight in.
            if (toDrop == null)
            {
                return null;
            }

            // Each person appears at most once: _nodesByPerson maps a person to its node, and an existing
            // node is returned without creating an undo step or moving previousNode.
            if (_nodesByPerson.ContainsKey(toDrop))
            {
                return _nodesByPerson[toDrop];
            }

            using (UndoManager.CombineOperations(this.mFlow))
            {
                // Insert item to AddFlow instance
                Node node;
                // The coordinates 0, 0 mean no drop position, and the node is placed at the
                // diagram origin with size 80 by 80. A drop exactly at screen point 0, 0 is
                // treated the same way.
                if (x == 0 && y == 0)
                {
                    node = this.mFlow.Nodes.Add(0, 0, 80, 80);
                }
                else
                {
                    // Other values are screen coordinates. PointToClient makes them relative to
                    // the control, and the point returned by PointToAddFlow becomes the node's
                    // position.
                    Point p = this.mFlow.PointToClient(new Point(x, y));
                    Point p2 = this.mFlow.PointToAddFlow(p);
                    node = this.mFlow.Nodes.Add(p2.X, p2.Y, 80, 80);
                }

                // AddPersonTo sets currentPerson to the new person, which the autoLink loop below
                // uses as the source of each link.
                AddPersonTo(toDrop, node);

                // wenn autolink gewuenscht dann alle bisher eingezeichneten Personen miteinander verlinken
                if (autoLink)
                {
                    // _shownPersons already contains the new person at this point, so the new
                    // person is also paired with itself. Links only run from the new person
                    // towards those shown, through AddLinkForRelationBetween, whose node lookups
                    // succeed because every shown person has a node.
                    foreach (IPerson knownPerson in _shownPersons)
                    {
                        AddLinkForRelationBetween(currentPerson, knownPerson);
                    }
                }

                // The very first node of the diagram is selected, made current and scrolled into
                // the middle. currentNode is set before CenterItemInWindow because that method
                // reads currentNode.Rect.
                if (this.mFlow.Nodes.Count == 1)
                {
                    this.mFlow.SelectedItem = node;
                    currentNode = node;

                    CenterItemInWindow();
                }

                // previousNode always points at the node most recently created, which the
                // ...OfLastAddedPerson methods rely on.
                previousNode = node;

                return node;
            }
        }

        /// <summary>
        /// Zufuegen der Person zum Knoten.
        /// </summary>
        private void AddPersonTo(IPerson toDrop, Node node)
        {
            // The node's settings are made inside SkipOperations, unlike the CombineOperations
            // scopes used everywhere else in this file.
            using (UndoManager.SkipOperations(this.mFlow))
            {
                // With resizing switched off in both directions, nodes keep the 80 by 80 size
                // given when they were added.
                node.XSizeable = false;
                node.YSizeable = false;
                // The tooltip has three lines: the name, Altersangabe and LebensDaten.
                node.Tooltip = toDrop.Name + Environment.NewLine + toDrop.Altersangabe +
                                    Environment.NewLine + toDrop.LebensDaten;

                // currentPerson is a shared field, not a local, so it keeps pointing at the most
                // recently added person after this method returns; the autoLink step in
                // AddNodeForPerson depends on that.
                currentPerson = toDrop;
                _shownPersons.Add(currentPerson);

                // Each call adds another picture to mFlow.Images and stores its index on the node.
                node.ImageIndex =
                    mFlow.Images.Add(ImageExtensions.GetImage(0, currentPerson as Person, personService.PictureService, SilhouetteIcon.Get));
                node.Text = currentPerson.Name;
                PersonNodeColorChanged(currentPerson, node);

                // Both directions are stored together: _nodesByPerson (person to node) keeps persons unique,
                // and _personsByNode (node to person) turns selected nodes back into persons.
                _nodesByPerson[currentPerson] = node;
                _personsByNode[node] = currentPerson;
            }
        }

        /// <summary>
        /// verbindet eine Kind-Knoten mit seinen Eltern
        /// </summary>
        private void ShowParentsOfPerson(IPerson kind, bool rekursiv)
        {
            using (UndoManager.CombineOperations(mFlow))
            {
                // eigentliche Person
                AddNodeForPerson(kind, 0, 0);

                //Mutter
                var mutterPerson = kind.BiologicalMother;
                AddNodeForPerson(mutterPerson, 0, 0);
                // With rekursiv the method calls itself for each parent, adding ancestors until a
                // person with no recorded parent is reached. This person's links to its parents
                // are drawn only after both parent lines have been filled in.
                if (mutterPerson != null && rekursiv)
                {
                    ShowParentsOfPerson(mutterPerson, true);
                }

                //Vater
                var vaterPerson = kind.BiologicalFather;
                AddNodeForPerson(vaterPerson, 0, 0);
                if (vaterPerson != null && rekursiv)
                {
                    ShowParentsOfPerson(vaterPerson, true);
                }

                // These calls add no new nodes, since both parents were added above; they only
                // draw the child-to-parent links.
                ShowMotherOfPerson(kind);
                ShowFatherOfPerson(kind);
            }
        }

        /// <summary>
        /// Shows all children
        /// </summary>
        private void ShowChildrenOfPerson(IPerson elternTeil, bool rekursiv)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                // The parent's node is created or fetched first so that every child link has a
                // target.
                var vaterNode = this.AddNodeForPerson(elternTeil, 0, 0);
                foreach (Relationship kind in elternTeil.Kinder)
                {
                    Node kindNode = this.AddNodeForPerson(kind.Relative, 0, 0);
                    // Each link runs from the child's node to the parent's node and carries the
                    // ChildFrom label.
                    this.AddLink(kindNode, vaterNode, FamilyResource.GetString("Person.ChildFrom.Label"));

                    if (rekursiv)
                    {
                        // With rekursiv each child is expanded before the next sibling, so
                        // descendants are added depth first until persons with no Kinder are
                        // reached.
                        this.ShowChildrenOfPerson(kind.Relative, true);
                    }
                }
            }
        }

        /// <summary>
        /// Shows partner of Person.
        /// </summary>
        private void ShowPartnerOfPerson(IPerson partnerA)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                Node PartnerNodeA = this.AddNodeForPerson(partnerA, 0, 0);

                // When there is no current partner, AddNodeForPerson receives null and returns
                // null, so no link is drawn.
                Node PartnerNodeZuerst = this.AddNodeForPerson(partnerA.CurrentPartner, 0, 0);
                if (PartnerNodeZuerst != null)
                {
                    // The link runs from the partner to partnerA, and the PartnerIn label makes
                    // AddLink put arrows on both ends.
                    this.AddLink(PartnerNodeZuerst, PartnerNodeA, FamilyResource.GetString("Verwandschaft.PartnerIn.Label"));
                }
            }
        }

        /// <summary>
        /// Shows all siblings.
        /// </summary>
        private void ShowSiblingsOfPerson(IPerson geschwister)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                Node gNode = AddNodeForPerson(geschwister, 0, 0);

                // Each sibling from AllSiblings is linked towards this person's node with the
                // Sibling label, which AddLink also draws with arrows on both ends.
                foreach (Relationship g in geschwister.AllSiblings)
                {
                    Node geschwisterNode = this.AddNodeForPerson(g.Relative, 0, 0);
                    this.AddLink(geschwisterNode, gNode, FamilyResource.GetString("Person.Sibling.Label"));
                }
            }
        }

        /// <summary>
        /// shows biological mother.
        /// </summary>
        private void ShowMotherOfPerson(IPerson kind)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                //Mutter
                IPerson oMutter = kind.BiologicalMother;

                if (oMutter != null)
                {
                    Node mutter = AddNodeForPerson(oMutter, 0, 0);
                    if (mutter != null)
                    {
                        // The child's node is looked up, not created, so kind must already have an
                        // entry in _nodesByPerson; ShowParentsOfPerson ensures this by adding it
                        // first.
                        Node child = _nodesByPerson[kind];
                        // The link from child to mother carries the Daughter label, and the father
                        // link below carries the Son label, whatever the child's own gender.
                        AddLink(child, mutter, FamilyResource.GetString("Person.Daughter.Label"));
                    }
                }
            }
        }

        /// <summary>
        /// Shows biological father.
        /// </summary>
        private void ShowFatherOfPerson(IPerson kind)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                //Vater
                IPerson oVater = kind.BiologicalFather;

                if (oVater != null)
                {
                    Node vater = AddNodeForPerson(oVater, 0, 0);
                    if (vater != null)
                    {
                        Node child = _nodesByPerson[kind];
                        AddLink(child, vater, FamilyResource.GetString("Person.Son.Label"));
                    }
                }

            }
        }

        /// <summary>
        /// Shows all closer relatives
        /// </summary>
        private void ShowCloseRelativesOfPerson(IPerson verwandter)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                Node mainNode = AddNodeForPerson(verwandter, 0, 0);

                foreach (Relationship close in verwandter.CloseRelatives)
                {
                    Node verwandterNode = AddNodeForPerson(close.Relative, 0, 0);
                    // The label comes from DescribRelationToPerson. When that returns null the
                    // link gets an empty label; otherwise its Detailed text is used.
                    // AddLinkForRelationBetween uses the Short text of RelationDescription
                    // instead.
                    var description = verwandter.DescribRelationToPerson(close.Relative);
                    var shortVersion = description == null ? string.Empty : description.Detailed;
                    this.AddLink(verwandterNode, mainNode, shortVersion);
                }
            }
        }

        /// <summary>
        /// Shows friends
        /// </summary>
        private void ShowFriendsOfPerson(IPerson verwandter)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                Node verwandterNode = AddNodeForPerson(verwandter, 0, 0);

                // Friends go only one step deep: each friend gets a node and a link, but their own
                // friends are not added.
                foreach (IPerson spielKamerad in verwandter.Freunde)
                {
                    this.ShowFriendsOf(verwandterNode, spielKamerad);

                }
            }
        }

        private void ShowFriendsOf(Node quelle, IPerson friend)
        {
            Node spielKameradNode = AddNodeForPerson(friend, 0, 0);
            // Gender.Female selects the Girlfriend label, and every other value selects Boyfriend.
            // Both labels make AddLink draw arrows at both ends.
            var friendIString = friend.Geschlecht == Gender.Female ? FamilyResource.GetString("Person.Girlfriend.Label") : FamilyResource.GetString("Person.Boyfriend.Label");

            this.AddLink(spielKameradNode, quelle, friendIString);
        }

        /// <summary>
        /// check existing link between two person objects
        /// </summary>
        private void AddLinkForRelationBetween(IPerson quelle, IPerson ziel)
        {
            using (UndoManager.CombineOperations(this.mFlow))
            {
                // Partner
                if (quelle.CurrentPartner == ziel)
                {
                    // Both persons must already have nodes; the caller in this file passes persons
                    // taken from _shownPersons, each entered in _nodesByPerson by AddPersonTo.
                    Node partnerA = _nodesByPerson[quelle];
                    Node partnerB = _nodesByPerson[ziel];
                    this.AddLink(partnerA, partnerB, FamilyResource.GetString("Verwandschaft.PartnerIn.Label"));
                    return;
                }

                // close Relatives
                foreach (Relationship verwandter in quelle.CloseRelatives)
                {
                    if (verwandter.Relative == ziel)
                    {
                        Node person = _nodesByPerson[quelle];
                        Node verwandter2 = _nodesByPerson[ziel];
                        string descriptiont = verwandter.RelationDescription.Short;
                        // Links here point from quelle to ziel, while the Show methods link the
                        // relative towards the main person. The two-way check in AddLink stops an
                        // existing link in the other direction from being doubled.
                        this.AddLink(person, verwandter2, descriptiont);
                    }
                }
            }
        }

        private void AddLink(Node source, Node destination, string beschreibung)
        {
            // There is one link per pair of nodes, whatever its direction or label. If either node
            // already has an out-link to the other, nothing is added and the label drawn first is
            // kept.
            foreach (Link l in source.OutLinks)
            {
                if (l.Dst == destination)
                {
                    return;
                }
            }
            foreach (Link l in destination.OutLinks)
            {
                if (l.Dst == source)
                {
                    return;
                }
            }

            // The link is created only once both checks pass, so a refused link never opens an
            // undo scope.
            using (UndoManager.CombineOperations(this.mFlow))
            {
                Link link = source.OutLinks.Add(destination);

                link.Line.Style = LineStyle.Spline;
                link.Jump = Jump.Arc;
                link.DrawWidth = 2;
                link.Rigid = false;
                link.DashStyle = DashStyle.Solid;
                // By default only the destination end has an arrow, filled, and the origin end has
                // none.
                link.ArrowOrg.Style = ArrowStyle.None;

                link.ArrowDst.Filled = true;
                link.Selectable = true;
                link.Stretchable = true;
                link.OwnerDraw = true;

                link.Tooltip = beschreibung;

                // The arrow choice rests on the label text alone. Partner, sibling, boyfriend and
                // girlfriend labels also get a filled arrow at the origin, so these links point
                // both ways; other labels keep a single arrow.
                if (beschreibung == FamilyResource.GetString("Verwandschaft.PartnerIn.Label")
                || beschreibung == FamilyResource.GetString("Person.Sibling.Label")
                || beschreibung == FamilyResource.GetString("Person.Boyfriend.Label")
                || beschreibung == FamilyResource.GetString("Person.Girlfriend.Label"))
                {
                    link.ArrowOrg.Style = ArrowStyle.Arrow;
                    link.ArrowOrg.Filled = true;
                }
            }
        }

        public void ShowPerson(IPerson person)
        {
            // With autoLink set to true, the new person is linked to everyone already shown whose
            // relation AddLinkForRelationBetween recognises. If the person was already shown, the
            // existing node is returned and no links are added.
            var node = AddNodeForPerson(person, 0, 0, true);

            // No relayout is done here; Refresh only repaints mFlow.
            mFlow.Refresh();
        }

        /// <summary>
        /// The two combo boxes offer the relations their handlers below tell apart, by the same resource texts.
        /// </summary>
        private void FillRelationChoices()
        {
            cbSelection.Items.Clear();
            // The order does not matter to bezcmb_Changed, which compares texts, but each entry
            // must equal the text of one of its branches to have an effect.
            cbSelection.Items.AddRange(new object[]
            {
                FamilyResource.GetString("Person.CloseRelatives.Label"), FamilyResource.GetString("Person.ExtendedRelatives.Label"),
                FamilyResource.GetString("Verwandschaft.PartnerIn.Label"), FamilyResource.GetString("Person.Friends.Label"),
                FamilyResource.GetString("Person.Sibling.Label"), FamilyResource.GetString("Person.ChildFrom.Label"),
                FamilyResource.GetString("Person.Daughter.Label"), FamilyResource.GetString("Person.Son.Label"),
                FamilyResource.GetString("Person.Kids.Label"), FamilyResource.GetString("Person.Ancestors.Label"),
                FamilyResource.GetString("Person.Descendants.Label")
            });
            // the empty entry switches link drawing off again
            cbOption.Items.Clear();
            // Every non-empty entry has a branch in mouseMovecmb_Changed that sets beziehung.
            cbOption.Items.AddRange(new object[]
            {
                string.Empty, FamilyResource.GetString("Person.ChildFrom.Label"), FamilyResource.GetString("Person.Children.Label"),
                FamilyResource.GetString("Person.Sibling.Label"), FamilyResource.GetString("Person.Boyfriend.Label"),
                FamilyResource.GetString("Verwandschaft.PartnerIn.Label")
            });
        }

        /// <summary>
        /// ComboBox mit Beziehungen geändert
        /// </summary>
        private void bezcmb_Changed(object sender, EventArgs e)
        {
            // The visible text is compared with resource strings read again on each change, and a
            // text with no matching branch does nothing.
            string description = this.cbSelection.Text;

            if (description == FamilyResource.GetString("Person.CloseRelatives.Label"))
            {
                ShowCloseRelativesOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.ExtendedRelatives.Label"))
            {
                ShowExtendedRelativesOfPerson();
            }
            else if (description == FamilyResource.GetString("Verwandschaft.PartnerIn.Label"))
            {
                ShowPartnerAndChildrenOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.Friends.Label"))
            {
                ShowFriendsOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.Sibling.Label"))
            {
                ShowSiblingsOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.ChildFrom.Label"))
            {
                // The ChildFrom entry shows parents, Daughter the mother and Son the father,
                // matching the link labels those methods draw.
                ShowParentsOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.Daughter.Label"))
            {
                ShowMotherOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.Son.Label"))
            {
                ShowFatherOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.Kids.Label"))
            {
                ShowChildrenOfPerson();
            }
            else if (description == FamilyResource.GetString("Person.Ancestors.Label"))
            {
                ShowAncestors();
            }
            else if (description == FamilyResource.GetString("Person.Descendants.Label"))
            {
                ShowDescendants();
            }
        }

        /// <summary>
        /// verarbeitet Auswahl im Mauscombo
        /// </summary>
        private void mouseMovecmb_Changed(object sender, EventArgs e)
        {
            var decription = this.cbOption.Text;

            // Every change first sets the mouse to selection mode with node drawing on. Link
            // drawing is then turned on for any non-empty choice and off for the empty entry.
            mFlow.MouseAction = MouseAction.Selection;
            mFlow.CanDrawNode = true;

            if (!String.IsNullOrEmpty(decription))
            {
                mFlow.CanDrawLink = true;
            }
            else
            {
                mFlow.CanDrawLink = false;
            }

            // beziehung is cleared before the branches, so an empty choice also leaves it
            // Undefiniert.
            beziehung = Beziehung.Undefiniert;

            if (decription == FamilyResource.GetString("Person.ChildFrom.Label"))
            {
                beziehung = Beziehung.Eltern;
            }
            else
            {
                if (decription == FamilyResource.GetString("Person.Children.Label"))
                {
                    beziehung = Beziehung.Kind;
                }
                else
                {
                    if (decription == FamilyResource.GetString("Person.Sibling.Label"))
                    {
                        beziehung = Beziehung.Geschwister;
                    }
                    else
                    {
                        if (decription == FamilyResource.GetString("Person.Boyfriend.Label"))
                        {
                            beziehung = Beziehung.Freund;
                            // This return skips nothing, since this is the last branch and nothing
                            // follows; a Girlfriend entry has no branch and leaves beziehung
                            // Undefiniert.
                            return;
                        }
                        else
                        {
                            if (decription == FamilyResource.GetString("Verwandschaft.PartnerIn.Label"))
                            {
                                beziehung = Beziehung.Partner;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// send Person to PersonTreeDialog
        /// </summary>
        private void ToTreeBtn_Click(object sender, EventArgs e)
        {
            // The handler body runs inside the scope returned by LogManager.GetTracer, which is
            // disposed when the body ends.
            using (LogManager.GetTracer(logger))
            {
                // The selected person, cast to Person, is passed to ShowPersonInTrees.
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInTrees(this.PersonRecentlySelected as Person);
                }
            }
        }

        /// <summary>
        /// send Person to PersonNameTreeDialog
        /// </summary>
        private void ToNameTreeBtn_Click(object sender, System.EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                // This handler and the ones below use the selected person only as a condition and
                // pass just a PersonTreeSection to ShowPersonInSection.
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInSection(PersonTreeSection.Names);
                }
            }
        }

        /// <summary>
        /// send Person to PersonBirthdayTreeDialog
        /// </summary>
        private void ToBirthDayTreeBtn_Click(object sender, System.EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInSection(PersonTreeSection.Birthdays);
                }
            }
        }

        /// <summary>
        /// send Person to PersonLocationTreeDialog
        /// </summary>
        private void ToLocationTreeBtn_Click(object sender, System.EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInSection(PersonTreeSection.Locations);
                }
            }
        }

        /// <summary>
        /// send Person to PersonFamilyTreeDialog
        /// </summary>
        private void ToFamilyTreeBtn_Click(object sender, System.EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInSection(PersonTreeSection.Families);
                }
            }
        }

        /// <summary>
        /// send Person to PersonLastNameTreeDialog
        /// </summary>
        private void ToLastNameTreeBtn_Click(object sender, System.EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInSection(PersonTreeSection.LastNames);
                }
            }
        }

        /// <summary>
        /// send Person to PersonSternzeichenTreeDialog
        /// </summary>
        private void ToSternzeichenTreeBtn_Click(object sender, System.EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (this.PersonRecentlySelected != null)
                {
                    personService.ShowPersonInSection(PersonTreeSection.StarSigns);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is released only on an explicit dispose, and the base class then releases
                // the other components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // base.Dispose runs on both paths, whether disposing is true or false.
            base.Dispose(disposing);
        }
    }
}
