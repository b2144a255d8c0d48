/*
 * Checks the person dialog's undo states and, in the running program, the remark spell check, the
 * relations tab and the portrait light box. The undo tests drive PartnerChangeState and
 * ContactDataChangeState directly: take a snapshot with the true call, change the person, record
 * the result with the false call, then call Undo and Redo. The program tests go through
 * ProgramHost.Run. They load a family into a temp folder, switch to the person dialog and do their
 * UI work inside OnProgram callbacks. WaitFor polls until the UI has reacted. Each program test
 * class creates its folder in the constructor and deletes it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using com.mivenia.tests.businessobjects;
using Xunit;

namespace com.mivenia.tests.person
{
    /// <summary>
    /// The undo states the person dialog keeps for a person's partners and contacts.
    /// </summary>
    [Collection("Familie")]
    public class PersonDialogTests
    {
        /// <summary>
        /// xunit makes a new instance for every test, so the application is started before each
        /// undo test.
        /// </summary>
        public PersonDialogTests()
        {
            Familienanwendung.Starten();
        }

        [Fact]
        public void UndoTakesBackAPartnerAddedAfterTheSnapshot()
        {
            var ego = new Person("Hans", "Alt", Gender.Male);
            var partner = new Person("Erna", "Neu", Gender.Female);
            // A plain grid is enough for the partner state. Its first argument is left null.
            var state = new PartnerChangeState(null, new DataGridView());
            // The true call records the partners as they are before the change. The false call
            // after the AddRelative records them as they are after it, so Undo has two states to
            // move between.
            state.SetPartnerData(true, ego);

            ego.AddRelative(partner, PartnerBase.PartnerObjekt);
            state.SetPartnerData(false, ego);
            // Confirms the add took effect, so the empty checks after Undo show a real reversal.
            Assert.Single(ego.Partner);

            state.Undo();
            Assert.Empty(ego.Partner);
            // The partner's own list is checked too: Undo has to drop the relation from both
            // persons.
            Assert.Empty(partner.Partner);
        }

        [Fact]
        public void UndoAndRedoOfContactsKeepTypeValidityAndText()
        {
            var person = new Person("Lisa", "Alt", Gender.Female);
            var mail = Contact.Create(TypeOfContact.Email, "lisa@alt.de");
            // Validity is set so the test can show that Undo restores it along with the type and
            // the text.
            mail.Valid = true;
            person.ContactData.Add(mail);
            var grid = new ContactDataGridView();
            // The grid sits in a form and is bound through a BindingSource to the same list the
            // test changes, so the state works on a grid that shows the person's contacts.
            using (var form = new Form())
            {
                form.Controls.Add(grid);
                grid.DataSource = new BindingSource { DataSource = person.ContactData };
                var state = new ContactDataChangeState(grid);
                state.SetContactData(true, person);

                // The whole list is replaced by one mobile contact. Type, text and validity
                // therefore all differ from the snapshot.
                person.ContactData.Clear();
                person.ContactData.Add(Contact.Create(TypeOfContact.MobilePhone, "0170 1234"));
                state.SetContactData(false, person);

                state.Undo();
                // Single requires Undo to replace the list, not to append the old contact beside
                // the new one.
                var restored = person.ContactData.Single();
                Assert.Equal(TypeOfContact.Email, restored.Type);
                Assert.True(restored.Valid);
                // The restored contact must show the text it was created with.
                Assert.Equal("lisa@alt.de", restored.Display);

                // Redo must bring back the state recorded by the false call.
                state.Redo();
                Assert.Equal(TypeOfContact.MobilePhone, person.ContactData.Single().Type);
            }
        }
    }

    /// <summary>
    /// The person dialog in the started program: a word of the remark corrected by the spell check is saved corrected;
    /// the relations tab names the related persons.
    /// </summary>
    [Collection("Programm")]
    public class PersonDialogRemarkTests : IDisposable
    {
        /// <summary>
        /// A fresh Guid in "N" form (32 hex digits) gives every test instance its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "personremark-" + Guid.NewGuid().ToString("N"));

        public PersonDialogRemarkTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the family file a test saves into the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>The control with that name in the shown dialog.</summary>
        private static Control Shown(string name)
        {
            // Searches the whole control tree of the dialog the manager shows. It returns null
            // when no control has that name.
            return DialogManagerBase.Instanz.CurrentDialog.Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>The control with that name in the open correction dialog, if one is open.</summary>
        private static Control Correction(string name)
        {
            // The correction dialog is a form of its own, so every open form is searched. The
            // first match found is returned, or null.
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().Select(f => f.Controls.Find(name, true).FirstOrDefault()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Polls done on the program every 300 ms for at most 20 seconds; the loop's condition does
        /// all the work.
        /// </summary>
        private static void WaitFor(ProgramHost program, string what, Func<Hauptdialog, bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); !program.OnProgram(done) && DateTime.Now < end; Thread.Sleep(300))
            {
            }
            // The condition is checked once more after the loop, so a state reached right at the
            // deadline still passes. A failure names what was awaited and the errors the host
            // collected.
            Assert.True(program.OnProgram(done), what + " / " + string.Join(" / ", program.Errors()));
        }

        [Fact]
        public void ARemarkCorrectedByTheSpellCheckIsSavedCorrected()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // The loaded family's selected person is shown in the person dialog that the
                // following steps work on.
                program.Switch(DallaNorApplication.DialogConstants.Person);

                // the remark is typed and left, then the check-spelling button is clicked and the suggestion applied
                program.OnProgram(main =>
                {
                    Control note = Shown("_tbNote");
                    note.Focus();
                    note.Text = "Hauss der Familie";
                    // WriteValue pushes the text into the bound property at once. The remark is
                    // then already in the data when the spell check runs.
                    note.DataBindings[0].WriteValue();
                    return true;
                });
                // The pattern test also covers the button not existing yet.
                WaitFor(program, "the check-spelling button", main => Shown("_btnCheckSpelling") is Button button && button.Visible && button.Enabled);
                // BeginInvoke queues the click on the UI thread and returns at once, so the
                // callback ends before the click's handler runs. A handler that shows a dialog
                // would otherwise hold the callback. The IAsyncResult being non-null gives
                // OnProgram its bool.
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Shown("_btnCheckSpelling")).PerformClick) != null);
                // The suggestion list appearing marks the correction dialog as open.
                WaitFor(program, "the correction dialog", main => Correction("lbxSuggestions") != null);
                // The replacement word is typed into the correction dialog's text box.
                program.OnProgram(main => Correction("tbxText").Text = "Haus");
                WaitFor(program, "the apply button", main => Correction("butApply").Enabled);
                // The apply click is queued in the same way as the check-spelling click.
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Correction("butApply")).PerformClick) != null);
                // Both parts must hold: the correction dialog is gone, and only the misspelt word
                // was replaced while the rest of the remark stayed.
                WaitFor(program, "the corrected remark", main => Correction("lbxSuggestions") == null && Shown("_tbNote").Text == "Haus der Familie");

                var saved = new System.Xml.XmlDocument();
                // The family is saved to a file and read back as XML, so the check is made on what
                // was written, not on the dialog.
                saved.Load(program.SaveFamily(Path.Combine(folder, "huber.pfy")));
                // The XPath reads the note attribute of the person element with that given name.
                // The ?. yields null when it is missing, so the assertion fails plainly instead of
                // throwing.
                Assert.Equal("Haus der Familie", saved.SelectSingleNode("//Person[@givenName='Karl']/@note")?.Value);
                // The host must have collected no errors during the whole run.
                Assert.Empty(program.Errors());
            });
        }

        [Fact]
        public void TheRelationsTabNamesTheRelatedPersons()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] shown = program.OnProgram(main =>
                {
                    var persons = main.GetService<IPersonService>();
                    // The person is selected through the person service, as navigation would
                    // select it.
                    persons.OnPersonSelected(persons.PersonList.Single(p => p.Rufname == "Anna"));
                    // The first column's formatted text of every row is sorted, so the check does
                    // not depend on the grid's row order.
                    return ((DataGridView)Shown("_dataGridRelationen")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue.ToString()).OrderBy(n => n).ToArray();
                });
                // The program is closed before the assertions, so a failing assertion does not
                // leave it open.
                program.Close();
                Assert.Equal(new[] { "Karl Huber *1890", "Maria Huber *1895" }, shown);
            });
        }
    }

    /// <summary>
    /// The portrait's light box in the started program: "Leuchtpult ohne Portraitbild" shows its texts and takes the
    /// chosen pictures from the person; a portrait whose file is gone is told of in plain text.
    /// </summary>
    [Collection("Programm")]
    public class PersonDialogLightBoxTests : IDisposable
    {
        /// <summary>
        /// The same per-instance temp folder as in the remark tests.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "personlightbox-" + Guid.NewGuid().ToString("N"));

        public PersonDialogLightBoxTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>Gives Karl three pictures, red, green and blue.</summary>
        private static bool GiveKarlThreePictures(Hauptdialog main, string folder)
        {
            var persons = main.GetService<IPersonService>();
            // Each colour becomes a 20×26 PNG named after Color.Name, for example Blue.png, and is
            // registered with the picture service. The values returned by RegisterOrigin become
            // the person's pictures in the order red, green, blue.
            persons.PersonList.Single(p => p.Rufname == "Karl").PhotoPathes = new[] { Color.Red, Color.Green, Color.Blue }.Select(color =>
            {
                string file = Path.Combine(folder, color.Name + ".png");
                using (var bitmap = new Bitmap(20, 26))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                        graphics.Clear(color);
                    bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                }
                return persons.PictureService.RegisterOrigin(new PictureOrigin { FileName = file }, false);
            }).ToArray();
            // OnProgram needs a result, so the helper returns true.
            return true;
        }

        private static void Click(Control control, MouseButtons button, int x, int y)
        {
            // OnMouseClick is protected, so it is called through reflection with a single-click
            // MouseEventArgs at (x, y). MouseClick handlers then run without real mouse input.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>
        /// Right-clicks Karl's portrait and takes "Leuchtpult ohne Portraitbild"; in the light box the first two pictures
        /// are clicked and taken over. Returns the light box's heading, caption and description, then Karl's pictures.
        /// </summary>
        private static string[] RemoveTwoInTheLightBox(Hauptdialog main, string unused)
        {
            var facts = new List<string>();
            // The pictures are read right after the menu click, and the expected facts put the
            // popup's texts before them. The menu click thus returns only once the light box is
            // closed, so the popup is worked from a Windows Forms timer whose Tick runs on the UI
            // thread meanwhile.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                var popup = System.Windows.Forms.Application.OpenForms.OfType<InfoPanelPopup>().FirstOrDefault(f => f.Visible);
                // No visible popup yet: the next tick tries again.
                if (popup == null) return;
                // The timer is stopped first so the popup is handled once only.
                timer.Stop();
                facts.Add(popup.Text);
                facts.AddRange(new[] { "_lblCaption", "_lblDescription" }.Select(name => popup.Controls.Find(name, true).Single().Text));
                Control grid = popup.Controls.Find("imageGrid", true).Single();
                // The two x positions, 10 and 118, hit the first and the second picture in the
                // grid.
                Click(grid, MouseButtons.Left, 10, 10);
                Click(grid, MouseButtons.Left, 118, 10);
                ((Button)popup.Controls.Find("btnAccept", true).Single()).PerformClick();
            };
            // The embedded dialog holds the portrait box and its context menu items.
            var dialog = DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            Click(dialog.Controls.Find("pictureBoxPerson", true).Single(), MouseButtons.Right, 10, 10);
            timer.Start();
            ((ToolStripMenuItem)dialog.GetType().GetField("_lightBoxWithoutPortraitToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            var persons = main.GetService<IPersonService>();
            // After the accept, the file names of the person's remaining pictures are appended.
            // Only Blue.png is expected, so red and green were taken away.
            facts.AddRange(persons.PersonList.Single(p => p.Rufname == "Karl").PhotoPathes.Select(l => Path.GetFileName(persons.PictureService.LookupImage(l).FileName)));
            return facts.ToArray();
        }

        /// <summary>
        /// Deletes the file of Karl's portrait and takes "Portraitbild nach rechts drehen" in the portrait's menu; the
        /// box it shows is answered by the host, which keeps its texts.
        /// </summary>
        private static bool RotateThePortraitWhoseFileIsGone(Hauptdialog main, string unused)
        {
            var persons = main.GetService<IPersonService>();
            // Deletes the file behind the person's first picture, Red.png, while the picture stays
            // registered.
            File.Delete(persons.PictureService.LookupImage(persons.PersonList.Single(p => p.Rufname == "Karl").PhotoPathes.First()).FileName);
            var dialog = DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            Click(dialog.Controls.Find("pictureBoxPerson", true).Single(), MouseButtons.Right, 10, 10);
            ((ToolStripMenuItem)dialog.GetType().GetField("_rotateRightToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            return true;
        }

        [Fact]
        public void RotatingAPortraitWhoseFileIsGoneTellsSoWithoutHashes()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // The folder is handed through OnProgram as the helper's second argument.
                program.OnProgram(GiveKarlThreePictures, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                program.OnProgram(RotateThePortraitWhoseFileIsGone, null);
                // Only boxes containing the phrase are kept. NotEmpty then proves at least one
                // such box was shown.
                string[] boxes = program.Questions().Where(q => q.Contains("kein Bild vorhanden")).ToArray();
                program.Close();
                Assert.NotEmpty(boxes);
                Assert.All(boxes, box => Assert.Contains("Es ist kein Bild vorhanden.", box));
                // The text must not contain the sentence enclosed in # marks.
                Assert.All(boxes, box => Assert.DoesNotContain("#Es ist kein Bild vorhanden.#", box));
            });
        }

        [Fact]
        public void TheLightBoxWithoutPortraitShowsItsTextsAndRemovesTheChosenPictures()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.OnProgram(GiveKarlThreePictures, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] facts = program.OnProgram(RemoveTwoInTheLightBox, null);
                // Errors are read before Close so that they cover exactly the light box run.
                string[] errors = program.Errors();
                program.Close();
                Assert.Empty(errors);
                // The popup's heading, caption and description, followed by the single picture
                // left.
                Assert.Equal(new[] { "Bilder auswählen", "Datei löschen", "Aus der Datenbank entfernen", "Blue.png" }, facts);
            });
        }
    }
}
