/*
 * Opens the review of persons to save with an empty list. It checks that no button reaches below
 * the dialog's client area, as could happen when the form is scaled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.anwendungsdialog.person.eximp;
using Xunit;

namespace com.mivenia.tests.gui
{
    [Collection("gui")]
    public class SimpleDialogTests
    {
        public SimpleDialogTests()
        {
            GuiTestEnvironment.Ensure();
        }

        [Fact]
        public void TheReviewOfThePersonsToSaveKeepsItsButtonsInsideWhenScaled()
        {
            // The constructor that takes the review list is not public, so it is found and invoked
            // through reflection.
            var create = typeof(DlgReviewExportedPersons).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(List<PersonReview>) }, null);
            using (var dialog = (Form)create.Invoke(new object[] { new List<PersonReview>() }))
            {
                var buttons = dialog.Controls.OfType<Button>().ToList();
                Assert.NotEmpty(buttons);
                // The failure message names the button with its bounds and the client size.
                Assert.All(buttons, button => Assert.True(button.Bottom <= dialog.ClientSize.Height, button.Name + " " + button.Bounds + " in " + dialog.ClientSize));
            }
        }
    }
}
