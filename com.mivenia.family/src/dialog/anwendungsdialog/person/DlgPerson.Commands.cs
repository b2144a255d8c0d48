/*
 * Holds the command side of the person dialog. The static constructor builds the key list held in
 * _autoEnabledCommands and registers custom grid sort comparers for each bound list type. The
 * instance constructor wires data bindings, the picture context menu, grid styling, drag-and-drop
 * and the dialog lifecycle events. Methods tagged with CommandHandlerAttribute are the entry
 * points for named commands; they switch tabs or dialogs and hand the work to the person service,
 * the diagram service or the IPersonCommand service. Handlers that change dialog first call
 * DialogManager.LeaveCurrentDialog and only go on when it returns true, then call Dialogwechsel
 * before moving the service's selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.grid;
using com.mivenia.family.dialog.management;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.grafic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.logging;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.Properties;
using com.mivenia.family.application;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
	/// <summary>
	///     Dialog for person details
	/// </summary>
	public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
	{
		/// <summary>
		/// Runs once per process, before the first DlgPerson is built, so the key list and sort
		/// registrations are shared by every instance.
		/// </summary>
		static DlgPerson()
		{
			// The non-empty entries include the same five event column keys, five location column
			// keys and five InternationalizationKeys values that the three Get…ColumnKeys helpers
			// below return.
			_autoEnabledCommands = new string[]
			{
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"txtEventTermin",
				"lblEventPerson",
				"SourceOrCitation",
				"lblEventLocationName",
				"EventAdditionalInfo",
				"",
				"txtLocationName",
				"lblStrasse",
				"ZipCode",
				"City",
				"lblCountry",
				"",
				InternationalizationKeys.lblEreignTyp,
				InternationalizationKeys.lblEreignAdresse,
				InternationalizationKeys.SourceOrCitation,
				InternationalizationKeys.EventAdditionalInfo,
				InternationalizationKeys.lblEreignOrt
			};
			// A shared static logger; each handler wraps its body in a tracer taken from it.
			log = LogManager.GetLogger(typeof(DlgPerson));
			// Each call links a bound list type and a column key to one comparison (strings, dates
			// or integers), so clicking that column header in a grid bound to a
			// SortableBindingList of that type uses the chosen comparison instead of the default
			// one.
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Relationship>), "", GridFormatter.CustomSortMethod.SortStrings);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Relationship>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Relationship>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<MoveToPlace>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<MoveToPlace>), "", GridFormatter.CustomSortMethod.SortIntegers);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<MoveToPlace>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Person>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Person>), "", GridFormatter.CustomSortMethod.SortStrings);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Person>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonEventDto>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonEventDto>), "", GridFormatter.CustomSortMethod.SortIntegers);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonEventDto>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonEventDto>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Person>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Person>), "", GridFormatter.CustomSortMethod.SortDates);
			GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Person>), "", GridFormatter.CustomSortMethod.SortDates);
		}

		/// <summary>
		/// Builds the controls, then does the runtime-only wiring; the designer path stops right
		/// after InitializeComponent.
		/// </summary>
		public DlgPerson()
		{
			// The context object is created before the tracer and keeps a reference to this
			// dialog, so its Opening handler can query the dialog's picture locations later.
			PictureMenuOpeningContext openingContext = new PictureMenuOpeningContext();
			openingContext.dialog = this;
			using (LogManager.GetTracer(log))
			{
				InitializeComponent();
				// In the designer the remaining steps would touch services, resources and
				// bindings, so they are skipped and only the designed layout is shown.
				if (IsRunningInDesigner)
				{
					return;
				}
				// Mono's Binding constructors drop the designer's formattingEnabled; without it Mono raises
				// no BindingComplete and an emptied required field is never validated.
				foreach (BindingSource source in new BindingSource[] { _bsPerson, _bsPersonAddress, _bsPersonEvent })
					foreach (Binding binding in source.CurrencyManager.Bindings)
						binding.FormattingEnabled = true;
				// The extra map entry is built in code, not in the designer; clicking it runs
				// OnPreselectPicture, and the opening context decides each time whether it is
				// visible.
				openingContext.mapsImage = new ToolStripMenuItem("");
				openingContext.mapsImage.Image = Resources.Portraitbild_Ort_einfuegen_16;
				openingContext.mapsImage.Click += OnPreselectPicture;
				// The map entry is placed directly after the insert item, so that item must already be in
				// the menu's Items when this runs. If IndexOf returned -1, the entry would go in at
				// position 0.
				_contextMenuStripPersonTools.Items.Insert(_contextMenuStripPersonTools.Items.IndexOf(_insertPortraitToolStripMenuItem) + 1, openingContext.mapsImage);
				// Visibility is set on Opening, so it reflects the picture the menu was opened on
				// rather than the state at construction time.
				_contextMenuStripPersonTools.Opening += openingContext.OnOpening;
				_inAuswahlView = true;
				// Registers the address and event sources as detail sources of the dialog, next to
				// the person source whose bindings are fixed up above.
				AddDetailBindingSource(_bsPersonAddress);
				AddDetailBindingSource(_bsPersonEvent);
				_menuStrip.Top = 1000;
				// Declares the contact type column's cell values as the TypeOfContact enum, so the
				// grid treats them as enum values rather than untyped objects.
				_colContactType.ValueType = typeof(TypeOfContact);
				_subTabControlEreignisse.Dialog = this;
				_subTabControlEreignisse.Theme = ResourceManager.GetLabel("");
				_subTabControlMedia.Dialog = this;
				_subTabControlMedia.Theme = ResourceManager.GetLabel("");
				_tabControl.Dialog = this;
				// Every grid on the dialog gets the shared default style first; the event grid is
				// then adjusted further below.
				GridFormatter.ApplyDefaultGridStyle(_dataGridSiblings);
				GridFormatter.ApplyDefaultGridStyle(_dataGridPartnerRelations);
				GridFormatter.ApplyDefaultGridStyle(_dataGridParents);
				GridFormatter.ApplyDefaultGridStyle(_dataGridPartner);
				GridFormatter.ApplyDefaultGridStyle(_dataGridRelationen);
				GridFormatter.ApplyDefaultGridStyle(_dataGridContactdata);
				GridFormatter.ApplyDefaultGridStyle(_dataGridKinder);
				GridFormatter.ApplyDefaultGridStyle(_dataGridViewEvent);
				// With automatic row sizing off and wrapping off, event rows keep the template
				// height of 24 pixels; ShowCellToolTips lets the grid show the full text of a cell
				// that is cut off.
				_dataGridViewEvent.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
				_dataGridViewEvent.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
				_dataGridViewEvent.RowTemplate.Height = 24;
				_dataGridViewEvent.ShowCellToolTips = true;
				GridFormatter.ApplyDefaultGridStyle(_dataGridMedien);
				// The media sub-tab accepts drops through the location drag handlers, while drops
				// on the dialog itself go to the picture handlers.
				_subTabControlMedia.AllowDrop = true;
				_subTabControlMedia.DragEnter += detailsLocation_DragEnter;
				_subTabControlMedia.DragDrop += detailsLocation_DragDrop;
				AllowDrop = true;
				DragEnter += _pictureBox_DragEnter;
				DragDrop += _gbxPersonImageBox_DragDrop;
				// Drops on the event edit page go through the location drag-box handlers.
				_tabPgEreignisseBearbeiten.AllowDrop = true;
				_tabPgEreignisseBearbeiten.DragEnter += _locationDragBox_DragEnter;
				_tabPgEreignisseBearbeiten.DragDrop += _locationDragBox_DragDrop;
				// Initialize runs on the WinForms Load event; OnLoad and OnClose are tied to the
				// dialog's own shown and hidden-or-closed events, and UpdateOnlineState to changes
				// of the online state.
				Load += Initialize;
				// With KeyPreview the form receives key events before the focused control does.
				KeyPreview = true;
				DialogShown += OnLoad;
				DialogHiddenOrClosed += OnClose;
				OnlineStateChanged += UpdateOnlineState;
			}
		}

		[CommandHandlerAttribute("CreateNewEvent")]
		public void personNewEventHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				CreateNewEventInEventTab();
			}
		}

		[CommandHandlerAttribute("CreateNewAddress")]
		public void personNewAddressHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				SwitchToAddressesAndCreateNew();
			}
		}

		/// <summary>
		/// The tab is switched before AddAddress runs, so the new entry is created with that tab
		/// already on screen.
		/// </summary>
		private void SwitchToAddressesAndCreateNew()
		{
			using (LogManager.GetTracer(log))
			{
				_tabControl.SelectedTab = _tabPgMedia;
				AddAddress();
			}
		}

		[CommandHandlerAttribute("AddNewContact")]
		public void personNewContactHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				SwitchToContactsAndCreateNew();
			}
		}

		/// <summary>
		/// After AddContact, UpdateControlStates refreshes the enabled states of controls, which
		/// the address path does not do.
		/// </summary>
		private void SwitchToContactsAndCreateNew()
		{
			using (LogManager.GetTracer(log))
			{
				_tabControl.SelectedTab = _tabPgKontakt;
				AddContact();
				UpdateControlStates();
			}
		}

		[CommandHandlerAttribute("AddRelative")]
		public void personAddRelativeHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				AddRelatives();
			}
		}

		[CommandHandlerAttribute("DeleteCurrentPerson")]
		public void personDeletePersonHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// With no current person the command does nothing and shows no message.
				IPerson currentPerson = _personService.CurrentPerson;
				if (currentPerson == null)
				{
					return;
				}
				// The question text is two resource texts joined by a blank line; the second is
				// formatted with the person's name.
				string label = ResourceManager.GetLabel("tblMessage");
				string[] array = new string[2]
				{
					ResourceManager.GetLabel("txtDeletePersonQuestion"),
					ResourceManager.GetMessage("txtSureDeletePersonQuestion", currentPerson.Name)
				};
				// Only an explicit Yes deletes; any other answer leaves the data unchanged.
				if (MessageService.ShowQuestionBoxPlain(label, array[0] + Environment.NewLine + Environment.NewLine + array[1]) == MessageResult.Yes)
				{
					// The deletion is written to file straight away, so it persists without a
					// separate save step.
					_personService.DeletePerson(currentPerson);
					_personService.SaveToFile();
				}
			}
		}

		[CommandHandlerAttribute("ShowPersonInGraphics")]
		public void personShowInGrafixHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The discard out value is not used; only the true or false result decides whether
				// the graphic is shown.
				if (DialogManager.LeaveCurrentDialog(out var _))
				{
					// Defaults used when the diagram already holds persons: the current person is
					// added, the view faces Nord and everything is zoomed into view.
					bool zoomAll = true;
					DlgGrafik.Orientierung orientation = DlgGrafik.Orientierung.Nord;
					IDiagramService diagramService = GetService<IDiagramService>();
					// If the diagram is not empty the user is asked whether to clear it; only Yes
					// clears it, and the check below then takes the empty-diagram path.
					if (diagramService.NumberShownPersons > 0 && MessageService.ShowCancelQuestionBox("txtDeleteGraphicData", "txtDeleteGraphicQuestion") == MessageResult.Yes)
					{
						diagramService.Clear(init: false);
					}
					// Reached with an empty diagram either because nothing was shown or because
					// the user just cleared it; in that case the user picks which relatives to
					// add.
					if (diagramService.NumberShownPersons == 0)
					{
						// If the user cancels the choice, the handler returns without switching to
						// the graphics dialog, although the current dialog has already been left.
						if (!DlgAddPersonTofGrafic.GetTypeOfAdditionalPersons(out var additionalPersons))
						{
							return;
						}
						diagramService.ShowPerson(_personService.CurrentPerson);
						// Each choice adds a group relative to the person just added and picks the
						// matching orientation; for example Ancessors adds the ancestors and faces
						// Sued, while NoAdditionalPersons adds nobody, keeps Nord and turns off
						// zoom-all.
						switch (additionalPersons)
						{
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.NoAdditionalPersons:
							zoomAll = false;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.Parents:
							diagramService.ShowParentsOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Nord;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.Ancessors:
							diagramService.ShowAncestorsOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Sued;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.ParentsAndSiblings:
							diagramService.ShowParentsAndSiblingsOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Ost;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.Partner:
							diagramService.ShowPartnerOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Ost;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.PartnerAndChildren:
							diagramService.ShowPartnerAndChildrenOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Ost;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.Friends:
							diagramService.ShowFriendsOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Sued;
							break;
						case DlgAddPersonTofGrafic.AdditionalPersonsInGraphic.Descendants:
							diagramService.ShowDescendantsOfLastAddedPerson();
							orientation = DlgGrafik.Orientierung.Sued;
							break;
						}
					}
					else
					{
						// The diagram keeps its existing persons and the current person is added
						// to them with the default orientation and zoom.
						diagramService.ShowPerson(_personService.CurrentPerson);
					}
					// The graphics dialog is activated first; orientation and zoom are applied
					// afterwards.
					Dialogwechsel(DallaNorApplication.DialogConstants.Graphics);
					diagramService.SwitchToOrientation(orientation);
					if (zoomAll)
					{
						diagramService.ZoomAll();
					}
				}
			}
		}

		[CommandHandlerAttribute("ShowAllEventlocationsOnMap")]
		public void showAllEventlocationsOnMapHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				EventViews.DisplayEventsOnMap();
			}
		}

		[CommandHandlerAttribute("ShowAllAddressesOnMap")]
		public void showAllAddressesOnMapHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				AddressViews.ShowAllInMap();
			}
		}

		[CommandHandlerAttribute("GotoStammhalter")]
		public void personGotoStammhalterHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				IPerson stammhalter = _personService.Stammhalter;
				// Without a Stammhalter an info box is shown: the first text, a blank line, then
				// the two remaining texts on separate lines; no dialog is left.
				if (stammhalter == null)
				{
					string label = ResourceManager.GetLabel("tblMessage");
					string[] array = new string[3]
					{
						ResourceManager.GetLabel("txtErrorMissingStammhalter"),
						ResourceManager.GetLabel("txtPleaseClickStammhalterIcon"),
						ResourceManager.GetLabel("txtFirstPerson")
					};
					MessageService.ShowInfoBoxPlain(label, array[0] + Environment.NewLine + Environment.NewLine + array[1] + Environment.NewLine + array[2]);
				}
				else if (DialogManager.LeaveCurrentDialog(out var _))
				{
					// The person view is activated first, then the Stammhalter becomes the
					// selected person in the service.
					Dialogwechsel(DallaNorApplication.DialogConstants.Person);
					_personService.OnPersonSelected(stammhalter);
				}
			}
		}

		/// <summary>
		/// Returns the same five event column keys that appear in _autoEnabledCommands, as a new
		/// list on each call.
		/// </summary>
		private static IEnumerable<string> GetPersonEventColumnKeys()
		{
			return new List<string>
			{
				"txtEventTermin",
				"lblEventPerson",
				"SourceOrCitation",
				"lblEventLocationName",
				"EventAdditionalInfo"
			};
		}

		[CommandHandlerAttribute("AddPersonImage")]
		public void personAddImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				personAddImageInternal();
			}
		}

		/// <summary>
		/// The person image commands do no tab switching; they only forward to the IPersonCommand
		/// service.
		/// </summary>
		private void personAddImageInternal()
		{
			GetService<IPersonCommand>().AddPersonImage();
		}

		[CommandHandlerAttribute("RemovePersonImage")]
		public void personRemoveImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				personRemoveImageInternal();
			}
		}

		private void personRemoveImageInternal()
		{
			GetService<IPersonCommand>().RemovePersonImage();
		}

		[CommandHandlerAttribute("CutPersonImage")]
		public void personCutImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				personCutImageInternal();
			}
		}

		private void personCutImageInternal()
		{
			GetService<IPersonCommand>().CutPersonImage();
		}

		[CommandHandlerAttribute("ResetPersonImage")]
		public void personResetCutImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				personResetCutImageInternal();
			}
		}

		private void personResetCutImageInternal()
		{
			GetService<IPersonCommand>().ResetPersonImageCut();
		}

		[CommandHandlerAttribute("RotatePersonImageLeft")]
		public void personRotateImageLeftHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				personRotateImageLeftInternal();
			}
		}

		private void personRotateImageLeftInternal()
		{
			GetService<IPersonCommand>().RotatePersonImageLeft();
		}

		[CommandHandlerAttribute("RotatePersonImageRight")]
		public void personRotateImageRightHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				personRotateImageRightInternal();
			}
		}

		private void personRotateImageRightInternal()
		{
			GetService<IPersonCommand>().RotatePersonImageRight();
		}

		/// <summary>
		/// Shows the media tab and then its edit sub-tab, so an address image command acts on a
		/// visible page.
		/// </summary>
		private void SelectAddressImageTab()
		{
			using (LogManager.GetTracer(log))
			{
				_tabControl.SelectedTab = _tabPgMedia;
				_subTabControlMedia.SelectedTab = _tabPgMediaEdit;
			}
		}

		/// <summary>
		/// Returns the five InternationalizationKeys values that also appear at the end of
		/// _autoEnabledCommands, in a slightly different order.
		/// </summary>
		private static IEnumerable<string> GetEventColumnKeys()
		{
			return new List<string>
			{
				InternationalizationKeys.lblEreignTyp,
				InternationalizationKeys.lblEreignAdresse,
				InternationalizationKeys.SourceOrCitation,
				InternationalizationKeys.lblEreignOrt,
				InternationalizationKeys.EventAdditionalInfo
			};
		}

		[CommandHandlerAttribute("AddAdressImage")]
		public void adressAddImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				adressAddImageInternal();
			}
		}

		/// <summary>
		/// Each address image command selects the address image tab before forwarding to the
		/// matching IPersonCommand method.
		/// </summary>
		private void adressAddImageInternal()
		{
			SelectAddressImageTab();
			GetService<IPersonCommand>().AddAddressImage();
		}

		[CommandHandlerAttribute("RemoveAdressImage")]
		public void adressRemoveImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				adressRemoveImageInternal();
			}
		}

		private void adressRemoveImageInternal()
		{
			SelectAddressImageTab();
			GetService<IPersonCommand>().RemoveAddressImage();
		}

		[CommandHandlerAttribute("CutAdressImage")]
		public void AdressCutImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				AdressCutImageInternal();
			}
		}

		private void AdressCutImageInternal()
		{
			SelectAddressImageTab();
			GetService<IPersonCommand>().CutAddressImage();
		}

		[CommandHandlerAttribute("CutResetImageOfAdress")]
		public void adressResetImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				adressResetImageInternal();
			}
		}

		private void adressResetImageInternal()
		{
			SelectAddressImageTab();
			GetService<IPersonCommand>().ResetAddressImageCut();
		}

		[CommandHandlerAttribute("RotateImageOfAdressLeft")]
		public void adressRotateLeftImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				adressRotateLeftImageInternal();
			}
		}

		private void adressRotateLeftImageInternal()
		{
			SelectAddressImageTab();
			GetService<IPersonCommand>().RotateAddressImageLeft();
		}

		[CommandHandlerAttribute("RotateImageOfAdressRight")]
		public void adressRotateRightImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				adressRotateRightImageInternal();
			}
		}

		private void adressRotateRightImageInternal()
		{
			SelectAddressImageTab();
			GetService<IPersonCommand>().RotateAddressImageRight();
		}

		/// <summary>
		/// Shows the events tab and then its edit sub-tab, so an event image command acts on a
		/// visible page.
		/// </summary>
		private void SelectEventImageTab()
		{
			using (LogManager.GetTracer(log))
			{
				_tabControl.SelectedTab = _tabPgEreignisse;
				_subTabControlEreignisse.SelectedTab = _tabPgEreignisseBearbeiten;
			}
		}

		/// <summary>
		/// Returns the same five location column keys that appear in _autoEnabledCommands.
		/// </summary>
		private static IEnumerable<string> GetLocationColumnKeys()
		{
			return new List<string>
			{
				"txtLocationName",
				"lblStrasse",
				"ZipCode",
				"City",
				"lblCountry"
			};
		}

		[CommandHandlerAttribute("AddEventImage")]
		public void eventAddImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				eventAddImageInternal();
			}
		}

		/// <summary>
		/// Each event image command selects the event edit tab before forwarding to the matching
		/// IPersonCommand method.
		/// </summary>
		private void eventAddImageInternal()
		{
			SelectEventImageTab();
			GetService<IPersonCommand>().AddEventImage();
		}

		[CommandHandlerAttribute("RemoveEventImage")]
		public void eventRemoveImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				eventRemoveImageInternal();
			}
		}

		private void eventRemoveImageInternal()
		{
			SelectEventImageTab();
			GetService<IPersonCommand>().RemoveEventImage();
		}

		[CommandHandlerAttribute("CutEventImage")]
		public void eventCutImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				eventCutImageInternal();
			}
		}

		private void eventCutImageInternal()
		{
			SelectEventImageTab();
			GetService<IPersonCommand>().CutEventImage();
		}

		[CommandHandlerAttribute("ResetEventImage")]
		public void eventResetImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				eventResetImageInternal();
			}
		}

		private void eventResetImageInternal()
		{
			SelectEventImageTab();
			GetService<IPersonCommand>().ResetEventImageCut();
		}

		[CommandHandlerAttribute("RotateEventImageLeft")]
		public void eventRotateLeftImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				eventRotateLeftImageInternal();
			}
		}

		private void eventRotateLeftImageInternal()
		{
			SelectEventImageTab();
			GetService<IPersonCommand>().RotateEventImageLeft();
		}

		[CommandHandlerAttribute("RotateEventImageRight")]
		public void eventRotateRightImageHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				eventRotateRightImageInternal();
			}
		}

		private void eventRotateRightImageInternal()
		{
			SelectEventImageTab();
			GetService<IPersonCommand>().RotateEventImageRight();
		}

		[CommandHandlerAttribute("GotoPrevPersonInHistory")]
		public void personGotoPrevPersonInHistoryHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Nothing happens when there is no earlier person in the history or when leaving
				// the current dialog is refused.
				if (_personService.HasPrevPersonInHistory && DialogManager.LeaveCurrentDialog(out var _))
				{
					Dialogwechsel(DallaNorApplication.DialogConstants.Person);
					// The command's context may hold an int step count; for example a context of 3
					// calls NavigateBack(3), while a null or non-int context keeps the default of
					// one step.
					int numberToSkip = 1;
					object obj = GetCommand(DallaNorCommandNames.GotoPrevPersonInHistory).InContextOf();
					if (obj is int num)
					{
						numberToSkip = num;
					}
					_personService.NavigateBack(numberToSkip);
				}
			}
		}

		/// <summary>
		/// Forward counterpart of the previous handler: the step count comes from the command's
		/// context if it is an int and defaults to 1.
		/// </summary>
		[CommandHandlerAttribute("GotoNextPersonInHistory")]
		public void personGotoNextPersonInHistoryHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (_personService.HasNextPersonInHistory && DialogManager.LeaveCurrentDialog(out var _))
				{
					Dialogwechsel(DallaNorApplication.DialogConstants.Person);
					int numberToSkip = 1;
					object obj = GetCommand(DallaNorCommandNames.GotoNextPersonInHistory).InContextOf();
					if (obj is int num)
					{
						numberToSkip = num;
					}
					_personService.NavigateForward(numberToSkip);
				}
			}
		}

		[CommandHandlerAttribute("GotoPersonList")]
		public void personGotoPersonlistHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (DialogManager.LeaveCurrentDialog(out var _))
				{
					Dialogwechsel(DallaNorApplication.DialogConstants.PersonList);
				}
			}
		}

		/// <summary>
		/// The list navigation handlers hand the target person to the dialog switch as context,
		/// then move the service's list selection to that same position.
		/// </summary>
		[CommandHandlerAttribute("GotoPersonListLast")]
		public void personGotoLastPersonInListHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (DialogManager.LeaveCurrentDialog(out var _))
				{
					DialogwechselWithContext(DallaNorApplication.DialogConstants.Person, _personService.GetLastPerson());
					_personService.SelectLastPersonInList();
				}
			}
		}

		[CommandHandlerAttribute("GotoPersonListFirst")]
		public void personGotoFirstPersonInListHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (DialogManager.LeaveCurrentDialog(out var _))
				{
					DialogwechselWithContext(DallaNorApplication.DialogConstants.Person, _personService.GetFirstPerson());
					_personService.SelectFirstPersonInList();
				}
			}
		}

		[CommandHandlerAttribute("GotoPersonListPrev")]
		public void personGotoPrevPersonInListHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (DialogManager.LeaveCurrentDialog(out var _))
				{
					DialogwechselWithContext(DallaNorApplication.DialogConstants.Person, _personService.GetPreviousPerson());
					_personService.SelectPreviousPersonInList();
				}
			}
		}

		[CommandHandlerAttribute("GotoPersonListNext")]
		public void personGotoNextPersonInListHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (DialogManager.LeaveCurrentDialog(out var _))
				{
					DialogwechselWithContext(DallaNorApplication.DialogConstants.Person, _personService.GetNextPerson());
					_personService.SelectNextPersonInList();
				}
			}
		}

		/// <summary>
		/// Holds the map entry of the picture menu with its dialog; the entry shows only for a picture
		/// that has a location to take pictures from.
		/// </summary>
		private sealed class PictureMenuOpeningContext
		{
			public DlgPerson dialog;
			public ToolStripMenuItem mapsImage;

			/// <summary>
			/// Finds the PictureBox from the strip's SourceControl, or from its Tag if
			/// SourceControl is not a PictureBox; the map entry is shown only when the dialog
			/// returns a location for that picture.
			/// </summary>
			public void OnOpening(object sender, System.ComponentModel.CancelEventArgs e)
			{
				// If the sender is not a ContextMenuStrip, both lookups yield null and
				// GetLocationOfPicture is called with null.
				mapsImage.Visible = dialog.GetLocationOfPicture((sender as ContextMenuStrip)?.SourceControl as PictureBox ?? (sender as ContextMenuStrip)?.Tag as PictureBox) != null;
			}
		}
	}
}
