/*
 * Asks the user in a modal dialog which related persons to show with one person in the graphic,
 * and turns the checked radio button into an AdditionalPersonsInGraphic value. The static
 * GetTypeOfAdditionalPersons creates the form, shows it and reads the buttons after it closes.
 */
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
  public partial class DlgAddPersonTofGrafic : Form
  {
    public enum AdditionalPersonsInGraphic { NoAdditionalPersons, Friends, Descendants, Ancessors, Partner, PartnerAndChildren, Parents, ParentsAndSiblings, Children }

    public DlgAddPersonTofGrafic()
    {
      InitializeComponent();
    }

    public static bool GetTypeOfAdditionalPersons(out AdditionalPersonsInGraphic type)
    {
      // The out value must be set on every path, so a cancelled dialog still yields
      // NoAdditionalPersons.
      type = AdditionalPersonsInGraphic.NoAdditionalPersons;

      DlgAddPersonTofGrafic dlg = new DlgAddPersonTofGrafic();
      DialogResult result = dlg.ShowDialog();

      // OK comes from btnOk's DialogResult, while Escape or the cancel button returns false.
      if (result != DialogResult.OK)
        return false;
      else
      {
        // The buttons are tested in order; if none of these is checked, as with the preset "Nur
        // die Person", the result is NoAdditionalPersons.
        if (dlg.rbAncestors.Checked)
          type = AdditionalPersonsInGraphic.Ancessors;
        else if (dlg.rbDescendants.Checked)
          type = AdditionalPersonsInGraphic.Descendants;
        else if (dlg.rbPartner.Checked)
          type = AdditionalPersonsInGraphic.Partner;
        else if (dlg.rbPartnerAndChildren.Checked)
          type = AdditionalPersonsInGraphic.PartnerAndChildren;
        else if (dlg.rbParents.Checked)
          type = AdditionalPersonsInGraphic.Parents;
        else if (dlg.rbParentsAndSiblings.Checked)
          type = AdditionalPersonsInGraphic.ParentsAndSiblings;
        else if (dlg.rbFriends.Checked)
          type = AdditionalPersonsInGraphic.Friends;
        else
          type = AdditionalPersonsInGraphic.NoAdditionalPersons;
      }

      return true;
    }
  }
}
