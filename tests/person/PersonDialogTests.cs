using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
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
}
