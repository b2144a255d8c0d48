/*
 * Asks the user what to do with a name that is not yet in the name library. The user either picks
 * one known name from a checked list of corrections, or registers the unknown name with a gender
 * chosen by radio button. Either OK path stores the chosen text in SelectedName and sets
 * DialogResult.OK, while cancelling sets DialogResult.Cancel, so callers should read SelectedName
 * only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Zeigt einen bisher noch unbekannten Namen an, zeigt die bekannten Namen, zu denen er am ähnlichsten ist.
    ///// (wenn es welche gibt)
    ///// ermöglicht die Übernahme einer bekannten Namens für den aktuellen Namen.
    ///// Auf Wunsch wird der Name als neuer Name in die Namensbibliothek aufgenommen.
    /// </summary>
    public partial class DlgUnknownName : Form
    {
        #region constructor

        /// <summary>
        /// corrections must not be null, since it is enumerated directly; it may be empty, which
        /// leaves the list blank.
        /// </summary>
        public DlgUnknownName(string nameUnknown, IEnumerable<string> corrections)
        {
            InitializeComponent();

            lblNameUnknown.Text = nameUnknown;
            // This replaces the designer caption of this label with the full explanation.
            lblMakeItFamily.Text = nameUnknown + " ist ein unbekannter Namen.\r\n" +
               "Möglicherweise handelt es sich um eine Abwandlung eines vorhandenen Namens.\r\nPrüfen Sie... " +
               "Stimmt er mit einem der folgenden Namen überein, wählen Sie ihn aus der Liste:\r\n\r\n" +
               "Wenn nicht:\r\nWählen Sie das Geschlecht der Person, die den Namen" +
               " trägt, und klicken Sie auf 'Weiter'.\r\nBEACHTEN SIE:\r\n" +
               "Sie können einen neuen Namen ebenso im Namens-manager eingeben! (Bearbeiten --> Namenlexikon)";

            foreach (string name in corrections)
            {
               // Duplicates in corrections are added once, so the input A, B, A shows two entries.
               if (!lbxKnownNames.Items.Contains(name))
               {
                  lbxKnownNames.Items.Add(name);
               }
            }

            // Preselecting rbnFemale means one radio button is already checked when the dialog
            // opens, so OnBtnOkClicked starts with Female.
            rbnFemale.Checked = true;
        }

        #endregion constructor

        #region properties

        /// <summary>
        /// Stays null until one of the two OK handlers runs; cancelling leaves it unchanged.
        /// </summary>
        private string selectedName;

        public string SelectedName
        {
            get { return selectedName; }
        }

        #endregion properties

        #region events

        /// <summary>
        /// The name is added to the library before the dialog closes, so it is registered even if
        /// the caller ignores the result.
        /// </summary>
        private void OnBtnOkClicked(object sender, EventArgs e)
        {
            NameMachine.Gender gender;

            if (rbnFemale.Checked)
            {
                gender = NameMachine.Gender.Female;
            }
            else if (rbnMale.Checked)
            {
                gender = NameMachine.Gender.Male;
            }
            else if (rbnBoth.Checked)
            {
                gender = NameMachine.Gender.UniSex;
            }
            else
            {
                throw new ArgumentException("Es wurde kein Button selektiert");
            }

            selectedName = lblNameUnknown.Text;
            NameMachine.Instance.AddName(lblNameUnknown.Text, gender);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void SetCorrectionNameClicked(object sender, EventArgs e)
        {
            // Exactly one item must be checked. With none or several, a message is shown and the
            // return keeps the dialog open without setting DialogResult.
            if (lbxKnownNames.CheckedItems.Count == 1)
            {
                selectedName = lbxKnownNames.CheckedItems[0].ToString();
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "Bitte wählen Sie einen der namen aus, die in der Liste angezeigt werden, oder " +
                   "klicken Sie auf 'Abbruch.'");

                return;
            }

            Close();
        }

        private void CancelCorrectionClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion events
    }
}
