
/*
 * A navigation page whose link handlers each switch the application to another dialog by passing a
 * fixed dialog name to the inherited Dialogwechsel. The constructor builds the controls and then
 * runs the language reaction once, so captions come from the resource manager before the page is
 * first shown. The same method refreshes them on later language changes. Each method opens a
 * tracer scope on the class logger.
 */
using com.mivenia.family.application;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public partial class DlgPersonVerwaltung : SimpleDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgPersonVerwaltung));
        public DlgPersonVerwaltung()
        {
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();

                // Must follow InitializeComponent, since it writes text into controls that method
                // creates; without it the designer captions would show until the first language
                // change.
                this.LanguageChangedEventReaction();
            }
        }

        private void linkPersonDialog_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The key is a fixed dialog name that is not read from the link's caption, so changing
                // captions or language leaves the target unchanged.
                string sSchema = DallaNorApplication.DialogConstants.Person;

                base.Dialogwechsel(sSchema);
            }
        }

        private void linkHome_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                string sSchema = DallaNorApplication.DialogConstants.HomePage;

                base.Dialogwechsel(sSchema);
            }
        }

        private void linkPersonTabelle_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                string sSchema = DallaNorApplication.DialogConstants.PersonList;

                base.Dialogwechsel(sSchema);
            }
        }

        private void linkCheckSpell_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                string sSchema = DallaNorApplication.DialogConstants.Dictionary;

                base.Dialogwechsel(sSchema);
            }
        }

        private void linkValidierung_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // This target is a string literal rather than a DialogConstants member, so
                // renaming that dialog means editing this string too.
                string sSchema = "Validierungsergebnisse";

                base.Dialogwechsel(sSchema);
            }
        }

        private void linkStammbaum_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                string sSchema = DallaNorApplication.DialogConstants.Graphics;

                base.Dialogwechsel(sSchema);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The break makes this loop run at most once, so it acts as an if: components are
            // released only when disposing is true, while base.Dispose runs in both cases.
            while (disposing)
            {
                if (null != components)
                    components.Dispose();
                break;
            }
            base.Dispose(disposing);
        }
    }
}
