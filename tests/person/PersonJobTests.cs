/*
 * Drives the running program as a user would to check the person job: typing persons, dropping
 * them onto partners, children and parents, answering save questions, choosing and turning a
 * portrait, adding and removing addresses, the Ins GEDCOM box, the tab help lines and a vCard
 * round trip. Each scenario is a static method passed to program.OnProgram with one string
 * argument and returns its findings as facts, which the test compares in one assert after saving
 * or closing. Helpers reach private fields and protected handlers through reflection. Windows
 * Forms timers answer the popups, message boxes and file dialogs a click opens while that click is
 * still running, so each timer must be started before the command that opens its window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.vCard;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace com.mivenia.tests.person
{
    /// <summary>
    /// The person job and the vCard export, worked in the running program as a user does: fields typed
    /// into the person dialog, its questions answered, persons dragged onto the relatives and links clicked.
    /// </summary>
    [Collection("Programm")]
    public class PersonJobTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "personjob-" + Guid.NewGuid().ToString("N"));

        public PersonJobTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// GetField does not return private fields declared on a base class, so the loop walks from
        /// the object's own type up through its base types and takes the first field of that name;
        /// a name found nowhere throws MissingFieldException.
        /// </summary>
        private static object Field(object o, string name)
        {
            for (Type type = o.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Answers the program's questions with Yes, as long as the program runs.</summary>
        private static void AnswerQuestionsWithYes()
        {
            // The timer is never stopped, so every later question in the same program run is
            // answered as well.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // ToList copies the boxes first, so marking them does not change the sequence
                // being walked; the Tag marks a box as answered, so one still visible on the next
                // tick is not clicked twice.
                foreach (XMessageBoxForm box in Application.OpenForms.OfType<XMessageBoxForm>().Where(f => f.Visible && f.Tag == null).ToList())
                {
                    box.Tag = "answered";
                    // The first Yes or OK button is clicked through BeginInvoke so the click runs
                    // after the tick returns; a box with neither makes First throw.
                    box.BeginInvoke((MethodInvoker)ProgramHost.All(box).OfType<Button>().First(b => b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK).PerformClick);
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next file dialog the program opens with the file, as a user types the name and clicks the button.</summary>
        private static void AnswerFileDialog(string fileName)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // A visible form whose private owner field holds a FileDialog is taken as that
                    // dialog's window; every other form gives null.
                    var fileDialog = form.Visible ? form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as FileDialog : null;
                    if (fileDialog != null)
                    {
                        // Stopped at once, so only the first file dialog that opens is answered.
                        timer.Stop();
                        ((ComboBox)Field(fileDialog, "fileNameComboBox")).Text = fileName;
                        // The name goes into the dialog's file name box, then the open or save
                        // button is clicked from the message queue.
                        form.BeginInvoke((MethodInvoker)((Button)Field(fileDialog, "openSaveButton")).PerformClick);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Types a person into the person dialog's fields and leaves them, as the tab key does.</summary>
        private static void TypePerson(CheckDirtyDialog dialog, string firstName, string lastName, string birth)
        {
            var first = (Control)Field(dialog, "_txtFirstName");
            first.Text = firstName;
            // leaving the first name lets the dialog take the gender from it
            typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first, new object[] { EventArgs.Empty });
            ((Control)Field(dialog, "_txtLastName")).Text = lastName;
            ((Control)Field(Field(dialog, "_dtGeburtstag"), "_txtDate")).Text = birth;
            // ValidateChildren runs the validation of every field, so the last name and birth text
            // are taken into the person; DoEvents then lets the messages that queued run.
            dialog.ValidateChildren();
            Application.DoEvents();
        }

        /// <summary>Drags the person from the tree onto the dialog's control (the drag enter decides whether it may drop).</summary>
        private static void Drop(CheckDirtyDialog dialog, string target, string handler, IPerson person)
        {
            // The person goes into the drag data under typeof(Person) as its format.
            var data = new DataObject();
            data.SetData(typeof(Person), person);
            // Key state and position are zero; all effects are allowed and Move is preset, so
            // Effect stays Move unless the enter handler changes it.
            var drag = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Move);
            object[] arguments = { Field(dialog, target), drag };
            // The handler names are built from the prefix, so "Partners" calls PartnersDragEnter
            // and then PartnersDragDrop, both with the target control as sender and the same event
            // arguments.
            dialog.GetType().GetMethod(handler + "DragEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, arguments);
            // If the enter handler set None, the drop is refused and not made.
            if (drag.Effect != DragDropEffects.None)
                dialog.GetType().GetMethod(handler + "DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, arguments);
            Application.DoEvents();
        }

        private static string[] TypeTheFamily(Hauptdialog main, string unused)
        {
            // Started first, so the save question raised each time the next new person is made is
            // answered Yes.
            AnswerQuestionsWithYes();
            var persons = main.GetService<IPersonService>();
            main.Dialogwechsel(DallaNorApplication.DialogConstants.Person);
            var dialog = (CheckDirtyDialog)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            // each person is saved when the next new person is made (the save question is answered with Yes)
            foreach (var person in new[] { "Karl Huber 12.03.1900", "Maria Huber 1904", "Anna Huber 1930", "Josef Huber 1932" })
            {
                // Each entry splits into first name, last name and birth text; a bare year also
                // serves as a birth.
                string[] parts = person.Split(' ');
                TypePerson(dialog, parts[0], parts[1], parts[2]);
                ((DialogBase)dialog).GetCommand(DallaNorCommandNames.CreateNewPerson).Execute();
                Application.DoEvents();
            }
            // Persons are looked up by Rufname, and Single fails if two share it.
            Func<string, IPerson> named = name => persons.PersonList.Single(p => p.Rufname == name);
            // Maria dropped onto Karl's partners, then Josef onto Karl's children (the question whether Maria is his
            // parent too is answered with Yes); then the parents dropped onto Anna
            persons.OnPersonSelected(named("Karl"));
            // Maria dropped onto Karl's partner grid links them before Josef is dropped onto the
            // children.
            Drop(dialog, "_dataGridPartner", "Partners", named("Maria"));
            Drop(dialog, "_groupBoxChildren", "Children", named("Josef"));
            // The parents are read right after the drops; the logged error count is part of the
            // fact, so any logged error shows in the assert.
            string dropped = "Josef's parents: " + string.Join(", ", named("Josef").Eltern.Select(r => r.Relative.Rufname))
                + ", errors logged: " + com.mivenia.framework.common.logging.LogManager.CountErrors;
            persons.OnPersonSelected(named("Anna"));
            // Anna is selected, then Karl and Maria are dropped onto her parents box one at a
            // time.
            Drop(dialog, "_groupBoxParents", "Parents", named("Karl"));
            Drop(dialog, "_groupBoxParents", "Parents", named("Maria"));
            // The contacts are added to the object directly, then Karl is selected again so the
            // dialog shows them.
            named("Karl").ContactData.Add(new PhoneNumber("+43 660 1234567", TypeOfContact.MobilePhone, true));
            named("Karl").ContactData.Add(new EmailAddress("karl.huber@example.org", true));
            persons.OnPersonSelected(named("Karl"));
            ((CheckBox)Field(dialog, "_chkWriteDataToGedcom")).Checked = true;
            ((TabControl)Field(dialog, "_tabControl")).SelectedTab = (TabPage)Field(dialog, "_tabPgKontakt");
            // DoEvents lets the Kontakte tab fill before its grid is read.
            Application.DoEvents();
            // Persons are listed with their birth through PersonDto and sorted by text, so the
            // person list's own order does not matter; the contact rows skip the grid's new-row
            // line and pair column 0 with column 2 as shown.
            var facts = new List<string>
            {
                dropped,
                string.Join(", ", persons.PersonList.Select(p => p.Name + " " + new PersonDto(p).Geburt).OrderBy(n => n)),
                "Karl: " + ((Control)Field(dialog, "_linkPartner")).Text + ", " + ((DataGridView)Field(dialog, "_dataGridKinder")).Rows.Count + " children, "
                    + string.Join(" ", ((DataGridView)Field(dialog, "_dataGridContactdata")).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                        .Select(r => r.Cells[0].FormattedValue + ":" + r.Cells[2].FormattedValue))
            };
            // Karl died: the death date field shows once Verstorben is ticked, and leaving it takes the date
            ((CheckBox)Field(dialog, "_chkVerstorben")).Checked = true;
            // DoEvents lets the death date field show after the box is ticked.
            Application.DoEvents();
            var death = (Control)Field(dialog, "_dtTodestag");
            ((Control)Field(death, "_txtDate")).Text = "01.08.1975";
            // OnValidating is protected, so reflection raises Validating on the date field itself,
            // which takes the typed date into Karl.
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(death, new object[] { new System.ComponentModel.CancelEventArgs() });
            persons.OnPersonSelected(named("Anna"));
            // Anna's siblings link, parent count and relationship line are read after she is
            // selected.
            facts.Add("Anna: " + ((Control)Field(dialog, "_linkSiblings")).Text + ", " + ((DataGridView)Field(dialog, "_dataGridParents")).Rows.Count + " parents, "
                + ((Control)Field(dialog, "_lblRelationshipInfo")).Text);
            // Person suchen: the simple person list, Josef chosen and taken with OK
            var choose = new Timer { Interval = 300 };
            // Waits for a visible popup, then makes the cell in column 1 of Josef's row current
            // and clicks OK from the queue.
            choose.Tick += (sender, e) =>
            {
                var popup = Application.OpenForms.OfType<InfoPanelPopup>().FirstOrDefault(f => f.Visible);
                if (popup == null) return;
                choose.Stop();
                var grid = ProgramHost.All(popup.EmbeddedDialog).OfType<DataGridView>().Single();
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[1].FormattedValue) == "Josef").Cells[1];
                popup.BeginInvoke((MethodInvoker)ProgramHost.All(popup.EmbeddedDialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick);
            };
            choose.Start();
            // The command returns only after the popup was answered, so the dialog's selected
            // person can be read straight after.
            main.GetCommand("SearchPerson").Execute();
            facts.Add("found: " + ((IPerson)Field(dialog, "_selectedPerson")).Name);
            // The person tree is the first TreeView that has a top node named Namen.
            var tree = ProgramHost.All(main).OfType<TreeView>().First(t => t.Nodes.Cast<TreeNode>().Any(n => n.Text == "Namen"));
            // Each of the two top nodes is written with its children, and a child's own children
            // follow it in parentheses.
            facts.AddRange(tree.Nodes.Cast<TreeNode>().Where(n => n.Text == "Namen" || n.Text == "Familien")
                .Select(n => n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(c => c.Text + (c.Nodes.Count > 0 ? " (" + string.Join(", ", c.Nodes.Cast<TreeNode>().Select(g => g.Text)) + ")" : "")))));
            main.Dialogwechsel(DallaNorApplication.DialogConstants.PersonList);
            Application.DoEvents();
            var list = DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            var rows = (DataGridView)Field(list, "dataGridViewPersonList");
            // the list fills itself a moment after it is shown
            for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && rows.Rows.Count == 0; )
                Application.DoEvents();
            // The count is read after waiting up to 10 seconds for the list to fill; four rows are
            // expected.
            facts.Add("list: " + rows.Rows.Count);
            // Sorting by ColumnGeburtsjahr descending puts the youngest person first.
            rows.Sort(rows.Columns["ColumnGeburtsjahr"], System.ComponentModel.ListSortDirection.Descending);
            facts.Add("sorted: " + string.Join(", ", rows.Rows.Cast<DataGridViewRow>().Select(r => ((IPersonDto)r.DataBoundItem).Rufname)));
            ((Control)Field(list, "textBoxFilter")).Text = "Ma";
            // Typing "Ma" into the filter narrows the list; messages are pumped for up to 10
            // seconds until one row is left.
            for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && rows.Rows.Count != 1; )
                Application.DoEvents();
            facts.Add("filtered: " + string.Join(", ", rows.Rows.Cast<DataGridViewRow>().Select(r => ((IPersonDto)r.DataBoundItem).Rufname)));
            return facts.ToArray();
        }

        [Fact]
        public void PersonsTypedIntoThePersonDialogAreSavedLinkedAndShown()
        {
            // the parents' age limits are the program's own, not a user's
            ProgramHost.KeepingUserSettings(() => ProgramHost.Run(program =>
            {
                program.Start();
                string[] facts = program.OnProgram(TypeTheFamily, null);
                var saved = new System.Xml.XmlDocument();
                // The family is saved into the test folder and loaded back as XML to read Karl's
                // death date.
                saved.Load(program.SaveFamily(Path.Combine(folder, "huber.pfy")));
                // Errors are read before Close, so they cover the scenario and the save.
                string[] errors = program.Errors();
                program.Close();
                Assert.Empty(errors);
                Assert.Equal(new[]
                {
                    "Josef's parents: Karl, Maria, errors logged: 0",
                    "Anna Huber 1930, Josef Huber 1932, Karl Huber 1900#3#12, Maria Huber 1904",
                    "Karl: Maria Huber, 2 children, Mobiltelefon:+43 660 1234567 E-Mail-Adresse:karl.huber@example.org",
                    "Anna: einen Bruder (Josef), 2 parents, Sie ist Tochter von Karl Huber",
                    "found: Josef Huber",
                    "Namen: Anna Huber, Josef Huber, Karl Huber, Maria Huber",
                    "Familien: Karl Huber ~ Maria Huber (Anna Huber, Josef Huber)",
                    "list: 4",
                    "sorted: Josef, Anna, Maria, Karl",
                    "filtered: Maria"
                }, facts);
                // Karl's death event must carry the date typed into the dialog, in the file's
                // technical form.
                Assert.Equal("1975#8#1", saved.SelectSingleNode("//Person[@givenName='Karl']/Events/Death/@technicalDate")?.Value);
            }));
        }

        /// <summary>
        /// Chooses a portrait for a new person with the ribbon's Personenbild menu, turns it right there and removes it
        /// there; returns which of the menu's picture items can be clicked after each step and the portrait's turns.
        /// </summary>
        private static string[] ChooseTurnAndRemovePortrait(Hauptdialog main, string portrait)
        {
            main.Dialogwechsel(DallaNorApplication.DialogConstants.Person);
            var dialog = (DialogBase)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            // A new, empty person is made so it starts with no portrait.
            dialog.GetCommand(DallaNorCommandNames.CreateNewPerson).Execute();
            Application.DoEvents();
            // The Personenbild dropdown's buttons in menu order; the first one chooses a picture.
            var items = ProgramHost.All(main).OfType<Elegant.Ui.DropDown>().Single(d => d.Text == "Personenbild").Popup.Items.OfType<Elegant.Ui.Button>().ToList();
            // Execute is not public, so reflection runs it as a click on item i.
            Action<int> click = i => typeof(Elegant.Ui.Button).GetMethod("Execute", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(items[i], null);
            // entfernen, zuschneiden, Zuschnitt zurücksetzen, nach links drehen, nach rechts drehen (the menu greys what can't be clicked)
            Func<string> clickable = () => string.Join(" ", items.Skip(1).Select(b => typeof(Elegant.Ui.Button).GetProperty("CanExecute", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(b)));
            // The new person is read from the dialog's private field before any picture is chosen.
            var person = (IPerson)Field(dialog, "_selectedPerson");
            var facts = new List<string>();
            // Personenbild wählen, answered in its file dialog
            AnswerFileDialog(portrait);
            click(0);
            Application.DoEvents();
            // After choosing, one picture is expected and all five other items clickable.
            facts.Add(person.PhotoPathes.Count() + " chosen, " + clickable());
            // The rotate and remove items are found by command name, not by their place in the
            // menu.
            click(items.FindIndex(b => b.CommandName == ApplicationCommands.RotateImageOfPersonRight.Name));
            // The picture's origin records the rotation; one right turn is expected to give 1.
            facts.Add("turned " + main.GetService<IPersonService>().PictureService.LookupOrigin(person.PhotoPathes.Single()).RotationAngle);
            click(items.FindIndex(b => b.CommandName == ApplicationCommands.RemoveImageFromPerson.Name));
            // Removing the only picture leaves none, and all five items are expected to be greyed.
            facts.Add(person.PhotoPathes.Count() + " left, " + clickable());
            return facts.ToArray();
        }

        [Fact]
        public void APortraitChosenInTheRibbonIsTurnedAndRemovedThere()
        {
            // A 12 by 8 PNG is written before the program starts, as the portrait to choose.
            string portrait = Path.Combine(folder, "anna.png");
            new System.Drawing.Bitmap(12, 8).Save(portrait, System.Drawing.Imaging.ImageFormat.Png);
            ProgramHost.Run(program =>
            {
                program.Start();
                string[] facts = program.OnProgram(ChooseTurnAndRemovePortrait, portrait);
                string[] errors = program.Errors();
                program.Close();
                Assert.Empty(errors);
                Assert.Equal(new[] { "1 chosen, True True True True True", "turned 1", "0 left, False False False False False" }, facts);
            });
        }

        /// <summary>
        /// Clicks Karl's "Ins GEDCOM" box on the Person page where it is shown (the click goes to the control at that
        /// point, as the screen's does); returns the Stammhalter and the relationship line of Anna and of Maria.
        /// </summary>
        private static string[] MakeKarlStammhalter(Hauptdialog main, string unused)
        {
            var persons = main.GetService<IPersonService>();
            var dialog = DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            var box = (CheckBox)Field(dialog, "_chkWriteDataToGedcom");
            ((TabControl)Field(dialog, "_tabControl")).SelectedTab = (TabPage)box.Parent;
            // DoEvents lets the page show so the box is laid out where it is clicked.
            Application.DoEvents();
            // GetChildAtPoint gives whatever child lies 6 pixels in from the box's left edge,
            // halfway down, so the click reaches the control the screen would, which need not be
            // the box itself.
            Control clicked = box.Parent.GetChildAtPoint(new System.Drawing.Point(box.Left + 6, box.Top + box.Height / 2));
            // OnClick is protected; reflection raises Click on the control found there.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(clicked, new object[] { EventArgs.Empty });
            // Stammhalter may be null, and then the fact ends after the colon.
            var facts = new List<string> { "Stammhalter: " + persons.Stammhalter?.Name };
            foreach (string name in new[] { "Anna", "Maria" })
            {
                // Selecting each relative makes the dialog show that person's relationship line.
                persons.OnPersonSelected(persons.PersonList.Single(p => p.Rufname == name));
                facts.Add(name + ": " + ((Control)Field(dialog, "_lblRelationshipInfo")).Text);
            }
            return facts.ToArray();
        }

        [Fact]
        public void TheInsGedcomBoxMakesThePersonStammhalterAndTheRelativesNameTheirRelation()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] facts = program.OnProgram(MakeKarlStammhalter, null);
                program.Close();
                Assert.Equal(new[] { "Stammhalter: Karl Huber", "Anna: Sie ist Tochter von Karl Huber", "Maria: Sie ist Partnerin von Karl Huber" }, facts);
            });
        }

        /// <summary>
        /// A new person typed in with Karl dropped onto its children, then Neue Person with the save question answered
        /// No; returns Karl's parents before and after the No.
        /// </summary>
        private static string[] DropKarlOnANewPersonAndAnswerNo(Hauptdialog main, string leaveTo)
        {
            var dialog = (CheckDirtyDialog)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            IPerson karl = main.GetService<IPersonService>().PersonList.Single(p => p.Rufname == "Karl");
            // Karl's parents as count and names, read before and after the answer.
            Func<string> parents = () => karl.Eltern.Count + " parents: " + string.Join(", ", karl.Eltern.Select(r => r.Relative.Name));
            // A new person is made and typed in, and Karl is dropped onto its children, so Karl
            // gets that new person as parent.
            dialog.GetCommand(DallaNorCommandNames.CreateNewPerson).Execute();
            TypePerson(dialog, "Josef", "Huber", "1860");
            Drop(dialog, "_groupBoxChildren", "Children", karl);
            string dropped = parents();
            // Answers only a visible box not yet marked: No where it has a No button, otherwise
            // OK.
            var no = new Timer { Interval = 200 };
            no.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.OfType<XMessageBoxForm>().FirstOrDefault(f => f.Visible && f.Tag == null);
                if (box == null) return;
                box.Tag = "answered";
                // the question is answered No; a notice the program shows by itself (offline) with OK
                var buttons = ProgramHost.All(box).OfType<Button>().ToList();
                Button button = buttons.FirstOrDefault(b => b.DialogResult == DialogResult.No) ?? buttons.First(b => b.DialogResult == DialogResult.OK);
                // Stops after the No, so later boxes are left alone.
                if (button.DialogResult == DialogResult.No) no.Stop();
                box.BeginInvoke((MethodInvoker)button.PerformClick);
            };
            no.Start();
            // Null leaves by making another new person, anything else by switching to that dialog;
            // either way the save question comes up.
            if (leaveTo == null) dialog.GetCommand(DallaNorCommandNames.CreateNewPerson).Execute();
            else main.Dialogwechsel(leaveTo);
            Application.DoEvents();
            return new[] { dropped, parents() };
        }

        [Theory]
        [InlineData(null)]
        [InlineData(DallaNorApplication.DialogConstants.PersonList)]
        public void ANewPersonDiscardedWithNoLeavesNoRelativeBehind(string leaveTo)
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                // The expected facts show one parent after the drop and none after the No.
                string[] facts = program.OnProgramThreadUnanswered(DropKarlOnANewPersonAndAnswerNo, leaveTo);
                program.Close();
                Assert.Equal(new[] { "1 parents: Josef Huber", "0 parents: " }, facts);
            });
        }

        /// <summary>Types the date into Karl's birth date and leaves the field with Tab: the text box's leave, then the field's validation.</summary>
        private static void TypeBirthDate(CheckDirtyDialog dialog, string date)
        {
            var birth = (Control)Field(dialog, "_dtGeburtstag");
            var text = (Control)Field(birth, "_txtDate");
            text.Text = date;
            // The text box's leave runs first, then the date field's Validating, as Tab does.
            typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { EventArgs.Empty });
            // Validating is raised with a fresh CancelEventArgs.
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(birth, new object[] { new System.ComponentModel.CancelEventArgs() });
            Application.DoEvents();
        }

        /// <summary>
        /// Saves Karl's family with Speichern, types a date the dialog refuses into his birth date, selects Maria as the
        /// Personen tree does (its save question answered Ja) and saves with Speichern again; returns the person then
        /// shown and the family file's birth of Karl. The saved date is typed back at last, so the window can close.
        /// </summary>
        private static string[] RefuseKarlsBirthDateLeaveAndSave(Hauptdialog main, string date)
        {
            var persons = main.GetService<IPersonService>();
            var dialog = (CheckDirtyDialog)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            // Saved first, so the family file holds Karl's birth date before the refused one is
            // typed.
            main.GetCommand("SaveDocument").Execute();
            // The date passed in by the test is one the dialog refuses.
            TypeBirthDate(dialog, date);
            // Selecting Maria raises the save question; the expected facts show Karl stays the
            // selected person.
            persons.OnPersonSelected(persons.PersonList.Single(p => p.Rufname == "Maria"));
            Application.DoEvents();
            // Saving again must leave the birth date in the file as it was.
            main.GetCommand("SaveDocument").Execute();
            var saved = new System.Xml.XmlDocument();
            // The file the save wrote is read from FileNames.SaveToFileName.
            saved.Load(com.mivenia.family.files.FileNames.SaveToFileName);
            string[] facts = { ((IPerson)Field(dialog, "_selectedPerson")).Rufname, saved.SelectSingleNode("//Person[@givenName='Karl']/Events/GeneralEvent[@eventType='Birth']/@technicalDate")?.Value };
            // The saved date is typed back so the field is accepted again and the program can
            // close.
            TypeBirthDate(dialog, "1890");
            return facts;
        }

        [Fact]
        public void ARefusedBirthDateAnsweredJaAtTheLeaveStaysOnThePersonAndKeepsTheSavedDate()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] facts = program.OnProgram(RefuseKarlsBirthDateLeaveAndSave, "29.02.1900");
                program.Close();
                Assert.Equal(new[] { "Karl", "1890" }, facts);
            });
        }

        /// <summary>
        /// Opens the ribbon's Hinzufügen → Neue Adresse for Karl, lets the address dialog be worked and taken with OK,
        /// and returns Karl's number of addresses and whether the ribbon's "Auf der Karte" items can be clicked.
        /// </summary>
        private static string NewAddress(Hauptdialog main, Action<DialogBase> work)
        {
            // Armed first: once the address popup shows, work fills its dialog and its OK button
            // is clicked from the queue.
            var answer = new Timer { Interval = 300 };
            answer.Tick += (sender, e) =>
            {
                var popup = Application.OpenForms.OfType<InfoPanelPopup>().FirstOrDefault(f => f.Visible);
                if (popup == null) return;
                answer.Stop();
                work(popup.EmbeddedDialog);
                popup.BeginInvoke((MethodInvoker)((Button)Field(popup.EmbeddedDialog, "_btnOk")).PerformClick);
            };
            answer.Start();
            // Finds a ribbon dropdown by its text and lists its buttons.
            Func<string, List<Elegant.Ui.Button>> menu = text => ProgramHost.All(main).OfType<Elegant.Ui.DropDown>().Single(d => d.Text == text).Popup.Items.OfType<Elegant.Ui.Button>().ToList();
            // The Neue Adresse item of Hinzufügen is found by command name and run through its
            // non-public Execute.
            typeof(Elegant.Ui.Button).GetMethod("Execute", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu("Hinzufügen").Single(b => b.CommandName == ApplicationCommands.CreateNewAddress.Name), null);
            Application.DoEvents();
            // The selected person's number of addresses, then each Auf der Karte item's CanExecute
            // as True or False.
            return ((IPerson)Field(DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog, "_selectedPerson")).AddressLocations.Count + " addresses: "
                + string.Join(" ", menu("Auf der Karte").Select(b => typeof(Elegant.Ui.Button).GetProperty("CanExecute", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(b)));
        }

        /// <summary>
        /// Gives Karl a first address typed into the address dialog, then takes it off there again (its row's check box
        /// clicked off); returns the addresses and the map items after each.
        /// </summary>
        private static string[] AddAndRemoveKarlsAddress(Hauptdialog main, string unused)
        {
            string added = NewAddress(main, dialog =>
            {
                ((Control)Field(dialog, "_txtStreet")).Text = "Stephansplatz 3";
                ((Control)Field(dialog, "_txtPostcode")).Text = "1010";
                ((Control)Field(dialog, "_txtCity")).Text = "Wien";
            });
            // Raising CellClick on column 0, row 0 of the result grid clicks the first address's
            // check box off, taking that address from Karl.
            string removed = NewAddress(main, dialog => typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Field(dialog, "_dgvResult"), new object[] { new DataGridViewCellEventArgs(0, 0) }));
            return new[] { added, removed };
        }

        [Fact]
        public void TheMapCommandsFollowTheAddressesAddedAndRemoved()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] facts = program.OnProgram(AddAndRemoveKarlsAddress, null);
                string[] errors = program.Errors();
                program.Close();
                Assert.Empty(errors);
                Assert.Equal(new[] { "1 addresses: True True", "0 addresses: False True" }, facts);
            });
        }

        /// <summary>
        /// Gives Karl an address, then takes it off with the address tab's "Anschrift entfernen", its question answered
        /// Ja; returns Karl's addresses after each.
        /// </summary>
        private static string[] AddKarlsAddressAndRemoveItThere(Hauptdialog main, string unused)
        {
            // Only the city is typed.
            string added = NewAddress(main, dialog => ((Control)Field(dialog, "_txtCity")).Text = "Wien");
            var remove = (Button)Field(DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog, "_btnRemovePersonAddress");
            // The button's tab page is selected first, since PerformClick only clicks a button
            // that can be selected, which needs it visible.
            var page = (TabPage)remove.Parent;
            ((TabControl)page.Parent).SelectedTab = page;
            // The question this click raises is answered outside this method.
            remove.PerformClick();
            // The split keeps the address count and drops the map items.
            return new[] { added.Split(':')[0], ((IPerson)Field(DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog, "_selectedPerson")).AddressLocations.Count + " addresses" };
        }

        [Fact]
        public void AnschriftEntfernenAnsweredJaRemovesTheAddress()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] facts = program.OnProgram(AddKarlsAddressAndRemoveItThere, null);
                program.Close();
                Assert.Equal(new[] { "1 addresses", "0 addresses" }, facts);
            });
        }

        /// <summary>Enters the Ereignisse, Medien, Kontakte and Person tabs of the person page; returns the info panel's help line after each.</summary>
        private static string[] EnterThePersonTabs(Hauptdialog main, string unused)
        {
            var page = DialogManagerBase.Instanz.CurrentDialog;
            var tabs = (TabControl)Field(page.EmbeddedDialog, "_tabControl");
            // The help label is searched for in the whole page, not in the embedded dialog.
            Control help = ProgramHost.All(page).First(c => c.Name == "_lblWizardStep");
            return new[] { "_tabPgEreignisse", "_tabPgMedia", "_tabPgKontakt", "_tabPgPerson" }.Select(tab =>
            {
                // Each tab is selected and DoEvents lets the help line change before it is read.
                tabs.SelectedTab = (TabPage)Field(page.EmbeddedDialog, tab);
                Application.DoEvents();
                return help.Text;
            }).ToArray();
        }

        [Fact]
        public void EnteringAPersonTabShowsItsHelpLine()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] help = program.OnProgram(EnterThePersonTabs, null);
                program.Close();
                Assert.Equal(new[] { "Ereignisse der Person", "Bilder der Person", "Kontaktdaten der Person", "Allgemeine Daten der Person" }, help);
            });
        }

        private static bool ExportShownPerson(Hauptdialog main, string fileName)
        {
            var persons = main.GetService<IPersonService>();
            var locations = main.GetService<ILocationService>();
            // The shown person is Karl after the switch, as the read-back expects.
            IPerson karl = persons.CurrentPerson;
            // The birth is set through PersonDto from a DateInformation.
            new PersonDto(karl).Geburt = new DateInformation(new DateTime(1890, 3, 12)).AsInformation;
            karl.Spitzname = "Charly";
            karl.OccupationOne = "Schmied";
            karl.Note = "Hat die Schmiede übernommen";
            // A location made from an empty user text is filled, then stored.
            var address = Location.FromUser(string.Empty);
            address.StreetHnr = "Hauptstraße 1";
            address.PostCode = "1010";
            address.City = "Wien";
            address.Country = "Österreich";
            // AddLocation's result replaces the local, so the Id used next is the stored one.
            address = locations.AddLocation(address);
            // The address is linked on both sides: the person keeps the location id with an empty
            // text, and the location service records the person.
            karl.AddAddressLocation(address.Id, string.Empty);
            locations.AddAddressToPerson(address, karl);
            karl.ContactData.Add(new PhoneNumber("+43 660 1234567", TypeOfContact.MobilePhone, true));
            karl.ContactData.Add(new PhoneNumber("+43 1 7654321", TypeOfContact.LandlinePhone, true));
            karl.ContactData.Add(new EmailAddress("karl.huber@example.org", true));
            // The portrait is written next to the card file, so the test folder takes it away too.
            string portrait = Path.Combine(Path.GetDirectoryName(fileName), "karl.png");
            new System.Drawing.Bitmap(8, 8).Save(portrait, System.Drawing.Imaging.ImageFormat.Png);
            karl.PhotoPathes = new[] { persons.PictureService.RegisterOrigin(new PictureOrigin { FileName = portrait }, false) };

            // the Kontakte tab's "VCARD Export" link, answered in its save dialog
            var link = (LinkLabel)Field(DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog, "_linkVCardExport");
            // Armed before the link is clicked, as the export asks for its file in a save dialog.
            AnswerFileDialog(fileName);
            // OnLinkClicked is protected; reflection raises LinkClicked with the label's first
            // link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            return true;
        }

        /// <summary>The card read by the vCard import into a family of its own, as facts.</summary>
        private static string[] ReadBack(Hauptdialog main, string fileName)
        {
            // A second person and location service are built on fresh tree views, so the import
            // fills a family of its own apart from the loaded one.
            var resources = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
            var personNavigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var service = new PersonService(personNavigation);
            var locationService = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), personNavigation);
            // The services and the navigation refer to each other, so they are wired after all
            // three exist.
            service.Configure(locationService);
            locationService.Configure(service);
            personNavigation.PersonService = service;
            new BusinessCardImport(service, locationService).Import(fileName);

            // The imported person is looked up by first and last name.
            var read = service.GetPerson("Karl", "Huber");
            // Single: exactly one address must come back from the card.
            var location = locationService.GetLocation(read.AddressLocations.Single().LocationId);
            return new[]
            {
                read.Geschlecht + " " + new PersonDto(read).Geburtstag?.ToString("yyyy-MM-dd"),
                read.Spitzname + ", " + read.OccupationOne + ", " + read.Note,
                string.Join(", ", location.StreetHnr, location.PostCode, location.City, location.Country),
                string.Join(", ", read.ContactData.Select(c => c.Type + ":" + c.Display)),
                read.PhotoPathes.Count() + " photo"
            };
        }

        [Fact]
        public void VCardExportOfTheShownPersonIsReadBackByTheImport()
        {
            string card = Path.Combine(folder, "karl.vcf");
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                program.OnProgram(ExportShownPerson, card);
                string[] read = program.OnProgram(ReadBack, card);
                // Close must report success after the export and import.
                Assert.True(program.Close());
                Assert.Equal(new[]
                {
                    "Male 1890-03-12",
                    "Charly, Schmied, Hat die Schmiede übernommen",
                    "Hauptstraße 1, 1010, Wien, Österreich",
                    "MobilePhone:+43 660 1234567, LandlinePhone:+43 1 7654321, Email:karl.huber@example.org",
                    "1 photo"
                }, read);
            });
        }
    }
}
