/*
 * Handles the person dialog's clicks and text changes: picture menus and image drops, event
 * navigation and locations, adding and removing parents, partners, siblings, children and friends,
 * clearing the occupation and education fields, and the note's spell check. Picture handlers find
 * the picture box from the sender and work through that box's PictureEditor. Relationship handlers
 * share one pattern: a selection list opens inside a SimpleContext, _selectedPerson is changed for
 * each chosen person, and _personService.UpdatePerson runs once at the end, only if something
 * changed. Add handlers also set Person.Settings.EventsEnabled to false inside a
 * Scope.KeepProperty block on Person. The clear buttons are shown or hidden by visibility votes
 * that follow the fields' contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.dialog;
using static com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.picture;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
	public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
	{
		/// <summary>
		/// The menu item raises this event, not the picture box, so the box is found from the item
		/// before the editor is asked to drop the cut.
		/// </summary>
		private void OnRemoveImageCutClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				PictureBox pictureBox = GetPictureBox(sender as ToolStripMenuItem);
				// The cut name depends on which of the three picture boxes owns the menu; any
				// picture box other than _pictureBoxPerson and _pbPersonMedia falls through to the last name.
				string cutName = pictureBox == _pictureBoxPerson ? hg.hqn(65390) : pictureBox == _pbPersonMedia ? hg.hqn(70395) : hg.hqn(64655);
				GetPictureEditor(pictureBox).ImageRemoveCut(cutName);
			}
		}

		/// <summary>
		/// Works only through the picture box's editor. OnDeleteImageClick differs because it also
		/// hands the editor the person service's picture service.
		/// </summary>
		private void OnRemoveImageClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				PictureBox pictureBox = GetPictureBox(sender as ToolStripMenuItem);
				GetPictureEditor(pictureBox).ImageRemove();
			}
		}

		private void OnDeleteImageClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				PictureBox pictureBox = GetPictureBox(sender as ToolStripMenuItem);
				// Unlike ImageRemove, the delete goes through DeleteWithLightBox and is given
				// _personService.PictureService.
				GetPictureEditor(pictureBox).DeleteWithLightBox(_personService.PictureService);
			}
		}

		/// <summary>
		/// Left to the editor first: the context menu opens only when the sender is a picture box,
		/// its editor is not null, and OnImageMouseClick returns false, meaning the editor did not
		/// handle the click itself.
		/// </summary>
		private void OnPictureMouseClick(object sender, MouseEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				PictureBox pictureBox = sender as PictureBox;
				PictureEditor editor = GetPictureEditor(pictureBox);
				if (pictureBox != null && !editor.IsNull() && !editor.OnImageMouseClick(e))
				{
					// The menu is rebuilt by CreatePictureContextMenu on every click and
					// configured for this editor, so entries follow the clicked box's current
					// state.
					editor.ConfigureContextMenu(CreatePictureContextMenu(), DialogBase.ResourceManager);
					// Mono's Show(control, point) leaves SourceControl empty: the menu keeps its picture box here too
					_contextMenuStripPersonTools.Tag = pictureBox;
					// e.X and e.Y are relative to the clicked picture box, which is the coordinate
					// space Show(Control, Point) expects.
					_contextMenuStripPersonTools.Show(pictureBox, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Static because it uses no dialog state; ImageHelper decides whether the dragged data is
		/// accepted.
		/// </summary>
		private static void OnPictureDragEnter(object sender, DragEventArgs e)
		{
			ImageHelper.AcceptImages(e);
		}

		private void OnPictureDragDrop(object sender, DragEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				string fileName = ImageHelper.DroppedImageFile(e);
				// A null or empty name means no usable image file came from the drop, and nothing
				// is added.
				if (!string.IsNullOrEmpty(fileName))
				{
					GetPictureEditor(sender as PictureBox).AddPicture(fileName, false);
				}
			}
		}

		private void OnEventSubDialogClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// A new SubDialog wraps EventViews on every click, so no navigation object is kept
				// between clicks. NavigatePrev here pairs with NavigateNext in the handler below.
				new SubDialog(EventViews).NavigatePrev();
			}
		}

		private void OnEventSubDialogOtherClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				new SubDialog(EventViews).NavigateNext();
			}
		}

		private void OnSelectEventLocationClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				EventViews.SelectEventLocation();
				// OnAfterEventDisplayed runs after the location is chosen. The map and edit
				// handlers below do not call it.
				OnAfterEventDisplayed();
			}
		}

		private void OnShowEventOnMapClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				EventViews.DisplayEventOnMap();
			}
		}

		private void OnEditEventLocationClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				EventViews.EditEventLocation();
			}
		}

		/// <summary>
		/// Public, unlike the private handlers around it, so it can be called from outside the
		/// dialog; it only delegates to EventViews.AddEvent.
		/// </summary>
		public void NewEvent()
		{
			using (LogManager.GetTracer(log))
			{
				EventViews.AddEvent();
			}
		}

		private void OnRemoveParentsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The parents are copied out before any removal, so _selectedPerson.Eltern is no
				// longer being enumerated when RemoveRelative changes it.
				List<IPerson> parents = new List<IPerson>();
				foreach (Relationship relationship in _selectedPerson.Eltern)
				{
					parents.Add((IPerson)relationship.Relative);
				}
				// Stays false when the selection is empty, so UpdatePerson is then skipped.
				// Otherwise it runs once for the whole batch.
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					// Removing does not switch Person events off, unlike the add handlers.
					foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(parents, DialogBase.ResourceManager.GetLabel(hg.hqn(70347)), DialogBase.ResourceManager.GetMessage(hg.hqn(70204), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(70172)), false))
					{
						_selectedPerson.RemoveRelative(person);
						changed = true;
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnAddParentsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					using (Scope.KeepProperty(typeof(Person), hg.hqn(72179)))
					{
						// Events stay off while the candidates are listed and while every
						// AddRelative call runs. The surrounding KeepProperty scope ends before
						// UpdatePerson.
						Person.Settings.EventsEnabled = false;
						foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(_personService.ParentCandidates(_selectedPerson), DialogBase.ResourceManager.GetLabel(hg.hqn(70560)), DialogBase.ResourceManager.GetMessage(hg.hqn(70547), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(70640)), false))
						{
							// The second argument gives the kind of relationship created. Other
							// handlers pass Kind.Objekt, Geschwister.GeschwisterObjekt and
							// PartnerBase.PartnerObjekt.
							_selectedPerson.AddRelative(person, Eltern.Objekt);
							changed = true;
						}
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnRemovePartnersClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				List<IPerson> partners = new List<IPerson>();
				foreach (PartnerRelationship relationship in _selectedPerson.Partner)
				{
					partners.Add((IPerson)relationship.Relative);
				}
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(partners, DialogBase.ResourceManager.GetLabel(hg.hqn(64210)), DialogBase.ResourceManager.GetMessage(hg.hqn(70520), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(70495)), false))
					{
						// RemovePartner can leave a partner in place, so changed is set only when
						// it reports a removal.
						if (RemovePartner(person))
						{
							changed = true;
						}
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		/// <summary>
		/// Returns true when the partner was ended or removed. For an active partner, the user is
		/// first asked. On Yes, the partnership is only made inactive through
		/// SetActivePartner(relation, false). On No, or when the partner was not active (answer
		/// stays No), the relationship is removed only if CanRemovePartner allows it. Example:
		/// active partner, answer No, CanRemovePartner false gives false and nothing changes.
		/// </summary>
		private bool RemovePartner(IPerson relation)
		{
			using (LogManager.GetTracer(log))
			{
				bool removed = false;
				// Chooses between two labels for the question text; any gender other than Male
				// gets the second label.
				bool isMale = relation.Geschlecht == Gender.Male;
				MessageResult answer = MessageResult.No;
				if (_selectedPerson.IsActivePartner(relation))
				{
					answer = DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel(hg.hqn(64210)), DialogBase.ResourceManager.GetMessage(hg.hqn(69862), new object[] { relation.Name, isMale ? DialogBase.ResourceManager.GetLabel(hg.hqn(64390)) : DialogBase.ResourceManager.GetLabel(hg.hqn(64396)) }));
				}
				if (answer == MessageResult.Yes)
				{
					removed = _selectedPerson.SetActivePartner(relation, false);
				}
				else if (_selectedPerson.CanRemovePartner(relation))
				{
					removed = _selectedPerson.RemoveRelative(relation);
				}
				return removed;
			}
		}

		/// <summary>
		/// Shows a small modeless wait form over the dialog while the partner is added and the
		/// person saved. It restores the cursor settings in finally, even if AddRelative or
		/// UpdatePerson throws.
		/// </summary>
		private void AddPartner(IPerson partner)
		{
			Cursor previousCursor = Cursor.Current;
			bool previousUseWaitCursor = Application.UseWaitCursor;
			using (Form waitForm = new Form())
			{
				waitForm.Text = hg.hqn(69709);
				waitForm.FormBorderStyle = FormBorderStyle.FixedDialog;
				waitForm.ControlBox = false;
				waitForm.ShowInTaskbar = false;
				waitForm.StartPosition = FormStartPosition.Manual;
				waitForm.ClientSize = new Size(380, 70);
				// Centres the form over the dialog's client area and converts the result to screen
				// coordinates. Example: client width 800 and form width 396 give x = (800 - 396) /
				// 2 = 202. Width includes the border, while ClientSize set above does not.
				waitForm.Location = PointToScreen(new Point((ClientSize.Width - waitForm.Width) / 2, (ClientSize.Height - waitForm.Height) / 2));
				waitForm.UseWaitCursor = true;
				waitForm.Controls.Add(new Label
				{
					Text = hg.hqn(69709),
					Dock = DockStyle.Fill,
					TextAlign = ContentAlignment.MiddleCenter
				});
				try
				{
					Application.UseWaitCursor = true;
					Cursor.Current = Cursors.WaitCursor;
					waitForm.Show(this);
					// The work that follows runs on the UI thread and blocks message processing,
					// so Refresh paints the form now rather than after the work is done.
					waitForm.Refresh();
					using (Scope.KeepProperty(typeof(Person), hg.hqn(72179)))
					{
						Person.Settings.EventsEnabled = false;
						_selectedPerson.AddRelative(partner, PartnerBase.PartnerObjekt);
					}
					// Saving happens after the KeepProperty scope is left but while the wait form
					// is still shown.
					_personService.UpdatePerson(_selectedPerson);
				}
				finally
				{
					// The form closes before the cursor state is put back to the values captured
					// at entry.
					waitForm.Close();
					Application.UseWaitCursor = previousUseWaitCursor;
					Cursor.Current = previousCursor;
				}
			}
		}

		/// <summary>
		/// Only the candidate listing and selection run with events off here. The add itself
		/// happens in AddPartner, which opens its own KeepProperty scope.
		/// </summary>
		private void OnAddPartnerClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				IPerson partner;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					using (Scope.KeepProperty(typeof(Person), hg.hqn(72179)))
					{
						Person.Settings.EventsEnabled = false;
						partner = DlgSimplePersonList.SelectSinglePerson(_personService.PartnerCandidates(_selectedPerson), DialogBase.ResourceManager.GetLabel(hg.hqn(70051)), DialogBase.ResourceManager.GetMessage(hg.hqn(70039), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(70125)), false);
					}
				}
				// Null means no partner was chosen, and nothing is added or saved.
				if (partner != null)
				{
					AddPartner(partner);
				}
			}
		}

		private void OnRemoveSiblingsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				List<IPerson> siblings = new List<IPerson>();
				// The list is built from AllSiblings, so every sibling relationship exposed there
				// can be chosen for removal.
				foreach (Relationship relationship in _selectedPerson.AllSiblings)
				{
					siblings.Add((IPerson)relationship.Relative);
				}
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(siblings, DialogBase.ResourceManager.GetLabel(hg.hqn(70012)), DialogBase.ResourceManager.GetMessage(hg.hqn(69986), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(69957)), false))
					{
						_selectedPerson.RemoveRelative(person);
						changed = true;
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnAddSiblingsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					using (Scope.KeepProperty(typeof(Person), hg.hqn(72179)))
					{
						Person.Settings.EventsEnabled = false;
						foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(_personService.SiblingCandidates(_selectedPerson), DialogBase.ResourceManager.GetLabel(hg.hqn(71360)), DialogBase.ResourceManager.GetMessage(hg.hqn(69986), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(71208)), false))
						{
							_selectedPerson.AddRelative(person, Geschwister.GeschwisterObjekt);
							changed = true;
						}
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnRemoveChildrenClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				List<IPerson> children = new List<IPerson>();
				foreach (Relationship relationship in _selectedPerson.Kinder)
				{
					children.Add((IPerson)relationship.Relative);
				}
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(children, DialogBase.ResourceManager.GetLabel(hg.hqn(71605)), DialogBase.ResourceManager.GetMessage(hg.hqn(71590), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(71556)), false))
					{
						_selectedPerson.RemoveRelative(person);
						changed = true;
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnRemoveFriendsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				List<IPerson> friends = new List<IPerson>();
				// Freunde yields persons directly rather than relationships, so no Relative cast
				// is needed. Removal below uses RemoveFriend instead of RemoveRelative.
				foreach (IPerson friend in _selectedPerson.Freunde)
				{
					friends.Add(friend);
				}
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(friends, DialogBase.ResourceManager.GetLabel(hg.hqn(71434)), DialogBase.ResourceManager.GetMessage(hg.hqn(71548), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(71515)), false))
					{
						_selectedPerson.RemoveFriend(person);
						changed = true;
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnAddChildrenClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					using (Scope.KeepProperty(typeof(Person), hg.hqn(72179)))
					{
						Person.Settings.EventsEnabled = false;
						// Candidates come from ChildCandidates for the selected person. Each
						// chosen child is linked with Kind.Objekt before the partner question.
						foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(_personService.ChildCandidates(_selectedPerson), DialogBase.ResourceManager.GetLabel(hg.hqn(70883)), DialogBase.ResourceManager.GetMessage(hg.hqn(71590), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(70870)), false))
						{
							_selectedPerson.AddRelative(person, Kind.Objekt);
							// Each added child is passed to AskAddChildToPartner right after the relationship is
							// created, while events are still switched off.
							AskAddChildToPartner(person);
							changed = true;
						}
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		private void OnAddFriendsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				bool changed = false;
				using (SimpleContext.Define(hg.hqn(72881)))
				{
					using (Scope.KeepProperty(typeof(Person), hg.hqn(72179)))
					{
						Person.Settings.EventsEnabled = false;
						// Friends are added with AddFriend, not AddRelative with a role, mirroring
						// the RemoveFriend path.
						foreach (IPerson person in DlgSimplePersonList.SelectMultiplePersons(_personService.FriendCandidates(_selectedPerson), DialogBase.ResourceManager.GetLabel(hg.hqn(70750)), DialogBase.ResourceManager.GetMessage(hg.hqn(71548), new object[] { _selectedPerson.Name }), DialogBase.ResourceManager.GetLabel(hg.hqn(71515)), false))
						{
							_selectedPerson.AddFriend(person);
							changed = true;
						}
					}
				}
				if (changed)
				{
					_personService.UpdatePerson(_selectedPerson);
				}
			}
		}

		/// <summary>
		/// Despite its generic name, this handler only deletes the address through DeleteAddress.
		/// </summary>
		private void OnCommandClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				DeleteAddress();
			}
		}

		private void OnDeleteEventClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				EventViews.DeleteEvent();
			}
		}

		private void OnClearOccupationClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				_txtBeruf.Text = "";
				// Text set from code is pushed into the _bsPerson binding right away by CommitTo,
				// rather than waiting for the box to validate.
				LateBindingHelper.CommitTo(_txtBeruf, _bsPerson);
				_txtCareerPlaceName.Text = "";
				LateBindingHelper.CommitTo(_txtCareerPlaceName, _bsPerson);
				// The button is re-evaluated once both fields are empty.
				UpdateClearOccupationButton();
			}
		}

		private void OnClearDetailsClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				_txtEducationName.Text = "";
				LateBindingHelper.CommitTo(_txtEducationName, _bsPerson);
				// The date control is cleared through its own Clear with the binding source, not
				// by setting Text and committing.
				_dtEducationPlace.Clear(_bsPerson);
				_txtEducationPlaceName.Text = "";
				LateBindingHelper.CommitTo(_txtEducationPlaceName, _bsPerson);
				UpdateClearDetailsButton();
			}
		}

		private void UpdateClearOccupationButton()
		{
			using (LogManager.GetTracer(log))
			{
				// Visible when either field has text. Example: empty occupation and a filled place
				// name still show the button.
				Visibility.Vote(hg.hqn(53847), _btnDeleteCareerPlace, !string.IsNullOrEmpty(_txtBeruf.Text) || !string.IsNullOrEmpty(_txtCareerPlaceName.Text));
			}
		}

		private void UpdateClearDetailsButton()
		{
			using (LogManager.GetTracer(log))
			{
				// Visible when any of the three fields has content, the date counted by its
				// Description.
				Visibility.Vote(hg.hqn(53847), _btnDeleteEducationPlace, !string.IsNullOrEmpty(_txtEducationName.Text) || !string.IsNullOrEmpty(_dtEducationPlace.Description) || !string.IsNullOrEmpty(_txtEducationPlaceName.Text));
			}
		}

		private void OnOccupationTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				UpdateClearOccupationButton();
			}
		}

		/// <summary>
		/// Both occupation fields lead to the same update, because the button depends on both.
		/// </summary>
		private void OnOccupationDetailTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				UpdateClearOccupationButton();
			}
		}

		private void OnDetailsTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				UpdateClearDetailsButton();
			}
		}

		/// <summary>
		/// Date changes update the button just as text changes do, since the date's Description
		/// takes part in the check.
		/// </summary>
		private void OnDetailsDateChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				UpdateClearDetailsButton();
			}
		}

		private void OnCheckSpellingClick(object sender, EventArgs e)
		{
			_spellChecker.SpellCheck();
			// The check sets the box's text from code while the box has no focus; its binding is written on
			// validation only, so the correction is handed on to the person here.
			_tbNote.DataBindings[0].WriteValue();
		}

		/// <summary>
		/// The spelling button is both visible and enabled only while errors remain, and the note
		/// box shows a warning for the same condition.
		/// </summary>
		private void ShowSpellingResult(bool anyError)
		{
			Visibility.Vote(hg.hqn(53847), _btnCheckSpelling, anyError);
			Enablement.Vote(hg.hqn(53847), _btnCheckSpelling, anyError);
			_tbNote.SetWarning(anyError);
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose, not from the finalizer path, before the
			// base class releases its own resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Called whether or not disposing is true.
			base.Dispose(disposing);
		}
	}
}
