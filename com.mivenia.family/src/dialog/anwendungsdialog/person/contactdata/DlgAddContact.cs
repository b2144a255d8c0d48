/*
 * Asks the user in a modal dialog which kind of contact to add and returns the choice through an
 * out parameter.
 */
using com.mivenia.family.businessobjects.person.enums;

using System.Windows.Forms;


namespace com.mivenia.family.dialog.anwendungsdialog.person.contactdata
{
    /// <summary>
    /// Erbt von Form
    /// </summary>
    public partial class DlgAddContact : Form
    {
        public DlgAddContact()
        {
            InitializeComponent();
        }

        public static bool GetTypeOfContact(out TypeOfContact type)
        {
            // Cancel returns false with this default. Otherwise the checked button sets the type,
            // with Other giving Telefax; the preselected Phone button sets nothing and leaves the
            // default.
            type = default(TypeOfContact);

            DlgAddContact dlg = new DlgAddContact();
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            if (dlg.rbMobil.Checked)
                type = TypeOfContact.MobilePhone;

            if (dlg.rbWebsite.Checked)
                type = TypeOfContact.Website;

            if (dlg.rbOther.Checked)
                type = TypeOfContact.Telefax;

            if (dlg.rbEmail.Checked)
                type = TypeOfContact.Email;

            return true;
        }
    }
}
