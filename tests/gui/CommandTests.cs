/*
 * Tests dialog commands. A DialogBase registers invokers for a command name in AddCommands, and a
 * CommandHandler method with that name runs when an invoker is used or the command is executed.
 * The command's Status drives all its invokers. A child dialog's handler marked true takes over
 * the parent's invokers until the child is disposed. These dialogs are never shown, so each test
 * calls OnLoad itself before using commands.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using Xunit;

namespace com.mivenia.tests.gui
{
    [Collection("gui")]
    public class CommandTests
    {
        private class BefehlsDialog : DialogBase
        {
            public readonly Button Knopf = new Button();
            public readonly ToolStripMenuItem Eintrag = new ToolStripMenuItem();
            public int Aufrufe;

            public BefehlsDialog()
            {
                Controls.Add(Knopf);
            }

            public void Laden() => OnLoad(EventArgs.Empty);

            public void Aufnehmen(DialogBase kind) => AddChild(kind);

            protected override void AddCommands()
            {
                AddCommand("Speichern", Knopf);
                // One command name gets two invokers, so the button and the menu item share one
                // Status and one handler.
                AddCommand("Speichern", Eintrag, "Familiendaten");
            }

            [CommandHandler("Speichern")]
            public void OnSpeichern(object sender, EventArgs e) => Aufrufe++;
        }

        private class UeberladenderDialog : DialogBase
        {
            public int Aufrufe;

            public void Laden() => OnLoad(EventArgs.Empty);

            [CommandHandler("Speichern", true)]
            public void OnSpeichern(object sender, EventArgs e) => Aufrufe++;
        }

        public CommandTests()
        {
            GuiTestEnvironment.Ensure();
        }

        [Fact]
        public void RegisteredCommandRunsItsHandlerAndFollowsItsStatus()
        {
            using (var dlg = new BefehlsDialog())
            {
                dlg.Laden();
                dlg.Eintrag.PerformClick();
                Assert.Equal(1, dlg.Aufrufe);

                Command cmd = dlg.GetCommand("Speichern");
                // Disabled switches the button off but leaves the menu item available. Execute
                // then does not call the handler.
                cmd.Status = CommandStatus.Disabled;
                Assert.False(dlg.Knopf.Enabled);
                Assert.True(dlg.Eintrag.Available);
                cmd.Execute();
                Assert.Equal(1, dlg.Aufrufe);

                // Only Unavailable hides the menu item.
                cmd.Status = CommandStatus.Unavailable;
                Assert.False(dlg.Eintrag.Available);

                cmd.Status = CommandStatus.Enabled;
                Assert.True(dlg.Knopf.Enabled);
                cmd.Execute();
                Assert.Equal(2, dlg.Aufrufe);
            }
        }

        [Fact]
        public void OverloadingHandlerOfChildTakesTheInvokersUntilTheChildGoes()
        {
            using (var haupt = new BefehlsDialog())
            {
                haupt.Laden();
                var kind = new UeberladenderDialog();
                // Once the child is added and loaded, the parent's menu item reaches the child's
                // handler instead of the parent's own.
                haupt.Aufnehmen(kind);
                kind.Laden();

                haupt.Eintrag.PerformClick();
                Assert.Equal(1, kind.Aufrufe);
                Assert.Equal(0, haupt.Aufrufe);

                // Disposing the child hands the invoker back to the parent's handler.
                kind.Dispose();
                haupt.Eintrag.PerformClick();
                Assert.Equal(1, kind.Aufrufe);
                Assert.Equal(1, haupt.Aufrufe);
            }
        }
    }
}
