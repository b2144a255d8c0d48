using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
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
        public PersonDialogTests()
        {
            Familienanwendung.Starten();
        }

        [Fact]
        public void UndoTakesBackAPartnerAddedAfterTheSnapshot()
        {
            var ego = new Person("Hans", "Alt", Gender.Male);
            var partner = new Person("Erna", "Neu", Gender.Female);
            var state = new PartnerChangeState(null, new DataGridView());
            state.SetPartnerData(true, ego);

            ego.AddRelative(partner, PartnerBase.PartnerObjekt);
            state.SetPartnerData(false, ego);
            Assert.Single(ego.Partner);

            state.Undo();
            Assert.Empty(ego.Partner);
            Assert.Empty(partner.Partner);
        }

        [Fact]
        public void UndoAndRedoOfContactsKeepTypeValidityAndText()
        {
            var person = new Person("Lisa", "Alt", Gender.Female);
            var mail = Contact.Create(TypeOfContact.Email, "lisa@alt.de");
            mail.Valid = true;
            person.ContactData.Add(mail);
            var grid = new ContactDataGridView();
            using (var form = new Form())
            {
                form.Controls.Add(grid);
                grid.DataSource = new BindingSource { DataSource = person.ContactData };
                var state = new ContactDataChangeState(grid);
                state.SetContactData(true, person);

                person.ContactData.Clear();
                person.ContactData.Add(Contact.Create(TypeOfContact.MobilePhone, "0170 1234"));
                state.SetContactData(false, person);

                state.Undo();
                var restored = person.ContactData.Single();
                Assert.Equal(TypeOfContact.Email, restored.Type);
                Assert.True(restored.Valid);
                Assert.Equal("lisa@alt.de", restored.Display);

                state.Redo();
                Assert.Equal(TypeOfContact.MobilePhone, person.ContactData.Single().Type);
            }
        }
    }

    /// <summary>
    /// The person dialog's remark in the started program: a word corrected by the spell check is saved corrected.
    /// </summary>
    [Collection("Programm")]
    public class PersonDialogRemarkTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "personremark-" + Guid.NewGuid().ToString("N"));

        public PersonDialogRemarkTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>The control with that name in the shown dialog.</summary>
        private static Control Shown(string name)
        {
            return DialogManagerBase.Instanz.CurrentDialog.Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>The control with that name in the open correction dialog, if one is open.</summary>
        private static Control Correction(string name)
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().Select(f => f.Controls.Find(name, true).FirstOrDefault()).FirstOrDefault(c => c != null);
        }

        private static void WaitFor(ProgramHost program, string what, Func<Hauptdialog, bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); !program.OnProgram(done) && DateTime.Now < end; Thread.Sleep(300))
            {
            }
            Assert.True(program.OnProgram(done), what + " / " + string.Join(" / ", program.Errors()));
        }

        [Fact]
        public void ARemarkCorrectedByTheSpellCheckIsSavedCorrected()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);

                // the remark is typed and left, then the check-spelling button is clicked and the suggestion applied
                program.OnProgram(main =>
                {
                    Control note = Shown("_tbNote");
                    note.Focus();
                    note.Text = "Hauss der Familie";
                    note.DataBindings[0].WriteValue();
                    return true;
                });
                WaitFor(program, "the check-spelling button", main => Shown("_btnCheckSpelling") is Button button && button.Visible && button.Enabled);
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Shown("_btnCheckSpelling")).PerformClick) != null);
                WaitFor(program, "the correction dialog", main => Correction("lbxSuggestions") != null);
                program.OnProgram(main => Correction("tbxText").Text = "Haus");
                WaitFor(program, "the apply button", main => Correction("butApply").Enabled);
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Correction("butApply")).PerformClick) != null);
                WaitFor(program, "the corrected remark", main => Correction("lbxSuggestions") == null && Shown("_tbNote").Text == "Haus der Familie");

                var saved = new System.Xml.XmlDocument();
                saved.Load(program.SaveFamily(Path.Combine(folder, "huber.pfy")));
                Assert.Equal("Haus der Familie", saved.SelectSingleNode("//Person[@givenName='Karl']/@note")?.Value);
                Assert.Empty(program.Errors());
            });
        }
    }
}
