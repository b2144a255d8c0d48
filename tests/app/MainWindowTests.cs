using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.files;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using Elegant.Ui;
using Xunit;
using Button = System.Windows.Forms.Button;

namespace com.mivenia.tests.app
{
    /// <summary>
    /// What the tests of the main window's commands ask of the running program.
    /// </summary>
    public sealed partial class ProgramHost
    {
        /// <summary>
        /// The ribbon commands a dialog has bound to its own (they run a handler) that no button of the
        /// ribbon, of its drop-down menus or of its application menu offers.
        /// </summary>
        public string[] UnplacedRibbonCommands()
        {
            return Ui(() =>
            {
                Ribbon ribbon = All(_main).OfType<Ribbon>().Single();
                List<Elegant.Ui.Button> buttons = All(ribbon).OfType<Elegant.Ui.Button>().ToList();
                buttons.AddRange(buttons.OfType<DropDown>().Where(d => d.Popup != null).SelectMany(d => d.Popup.Items.OfType<Elegant.Ui.Button>()).ToList());
                buttons.AddRange(ribbon.ApplicationButtonPopup.Items.OfType<Elegant.Ui.Button>());
                FieldInfo executed = typeof(Command).GetField("Executed", BindingFlags.Instance | BindingFlags.NonPublic);
                return typeof(ApplicationCommands).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (Command)f.GetValue(null))
                    .Where(c => executed.GetValue(c) != null && buttons.All(b => b.CommandName != c.Name)).Select(c => c.Name).ToArray();
            });
        }

        /// <summary>Runs a command of the main window as its menu item does, answers each question with Yes and returns the questions.</summary>
        public string[] Execute(string commandName)
        {
            IAsyncResult done = _main.BeginInvoke((MethodInvoker)(() => _main.GetCommand(commandName).Execute()));
            return AnswerYes(done);
        }

        /// <summary>Clicks the button of the main window's tool bar with the given text.</summary>
        public void ClickToolBar(string text)
        {
            Ui(() =>
            {
                All(_main).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripButton>()).First(b => b.Text == text).PerformClick();
                return true;
            });
            Thread.Sleep(1000);
        }

        /// <summary>Clicks the entry on the path of texts through the menu items and their drop-downs.</summary>
        private static void ClickPath(ToolStripItemCollection items, string[] path)
        {
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
        }

        /// <summary>Clicks the entry of the classic menu on the given path of texts, as a user does.</summary>
        public void ClickMenu(params string[] path)
        {
            Ui(() =>
            {
                ClickPath(_main.MainMenuStrip.Items, path);
                return true;
            });
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Clicks the entry on the path of texts in the menu of the ribbon's drop-down or split button (its arrow), as a user
        /// does: the menu is opened unless it is still open.
        /// </summary>
        public void ClickInRibbonMenu(string button, params string[] path)
        {
            Ui(() =>
            {
                DropDown dropDown = All(All(_main).OfType<Ribbon>().Single()).OfType<DropDown>().First(d => d.Text == button);
                FieldInfo menu = typeof(PopupMenu).GetField("strip", BindingFlags.Instance | BindingFlags.NonPublic);
                if (!(menu.GetValue(dropDown.Popup) is ContextMenuStrip open && open.Visible))
                {
                    typeof(DropDown).GetMethod("Activate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dropDown, new object[] { dropDown.Width - 1 });
                }
                ClickPath(((ContextMenuStrip)menu.GetValue(dropDown.Popup)).Items, path);
                return true;
            });
            Thread.Sleep(1000);
        }

        /// <summary>Opens the file from the recent-file list as a click on its entry does, answering the questions with Yes.</summary>
        public string[] OpenRecentFile(string fileName)
        {
            IAsyncResult done = _main.BeginInvoke((MethodInvoker)(() => FileNames.RecentFiles.OfType<MruStripMenu.MruMenuItem>().First(i => i.Filename == fileName).PerformClick()));
            return AnswerYes(done);
        }

        /// <summary>The current dialog, the current person, whether the person tree and the tool bar are shown, the menus and their order on the screen.</summary>
        public Dictionary<string, string> Window()
        {
            return Ui(() =>
            {
                var facts = new Dictionary<string, string>();
                facts["current"] = DialogManagerBase.Instanz.CurrentDialog?.Name;
                IPerson person = _main.GetService<IPersonService>().CurrentPerson;
                facts["currentPerson"] = person == null ? null : person.Rufname + " " + person.Nachname;
                facts["personTreeShown"] = All(_main).OfType<TreeView>().First(t => t.FindForm() == _main).Visible.ToString();
                facts["toolBarShown"] = All(_main).OfType<ToolStripContainer>().Single().Visible.ToString();
                List<ToolStripItem> menus = _main.MainMenuStrip.Items.Cast<ToolStripItem>().Where(i => i.Visible).ToList();
                facts["menus"] = string.Join(",", menus.Select(i => i.Text));
                facts["menusInARow"] = menus.Zip(menus.Skip(1), (a, b) => a.Bounds.Right <= b.Bounds.Left).All(x => x).ToString();
                return facts;
            });
        }

        /// <summary>How often the splitter below the classic menu and tool bar moves in the given time.</summary>
        public int SplitterMoves(int milliseconds)
        {
            int moves = 0;
            SplitterEventHandler count = (sender, e) => moves++;
            SplitContainer split = Ui(() => All(_main).OfType<SplitContainer>().First(c => c.Panel1.Contains(_main.MainMenuStrip)));
            Ui(() => { split.SplitterMoved += count; return true; });
            Thread.Sleep(milliseconds);
            Ui(() => { split.SplitterMoved -= count; return true; });
            return moves;
        }

        private string[] AnswerYes(IAsyncResult done)
        {
            var questions = new List<string>();
            DateTime end = DateTime.Now.AddMinutes(1);
            while (DateTime.Now < end && !done.IsCompleted)
            {
                Thread.Sleep(500);
                XMessageBoxForm question = System.Windows.Forms.Application.OpenForms.OfType<XMessageBoxForm>().FirstOrDefault();
                if (question != null && question.Visible)
                {
                    questions.Add(string.Join(" ", All(question).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                    question.Invoke((MethodInvoker)(() => All(question).OfType<Button>().First(b => b.Visible && (b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK)).PerformClick()));
                    Thread.Sleep(500);
                }
            }
            Thread.Sleep(1000);
            return questions.ToArray();
        }

        /// <summary>Selects the current person's node in the Personen tree, as a click does, and returns the dialog then shown.</summary>
        public string SelectCurrentPersonInTree()
        {
            return Ui(() =>
            {
                TreeView tree = All(_main).OfType<TreeView>().First(t => t.FindForm() == _main);
                IPerson person = _main.GetService<IPersonService>().CurrentPerson;
                tree.SelectedNode = null;
                tree.SelectedNode = Nodes(tree.Nodes).First(n => n.Tag is PersonNodeInfo info && info.Person == person);
                return DialogManagerBase.Instanz.CurrentDialog?.Name;
            });
        }

        /// <summary>Types the text into the named box of the current dialog, without saving.</summary>
        public void Type(string boxName, string text)
        {
            Ui(() => All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == boxName).Text = text);
        }

        /// <summary>The states of the main window's commands, which its ribbon buttons, menu items and tool bar follow.</summary>
        public string[] CommandStates(params string[] commandNames)
        {
            return Ui(() => commandNames.Select(n => _main.GetCommand(n).Status.ToString()).ToArray());
        }

        /// <summary>Whether Program.Main has returned, waiting a little for it.</summary>
        public bool Ended()
        {
            return _ui.Join(TimeSpan.FromSeconds(20)) && _mainReturned;
        }
    }

    /// <summary>
    /// The main window's commands: new and recent files, the end, the tool bar and classic menu, and the
    /// ribbon that holds every command a dialog binds.
    /// </summary>
    [Collection("Programm")]
    public class MainWindowTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mainwindowtests-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EveryCommandADialogBindsHasAPlaceInTheRibbon()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                foreach (string dialog in program.RegisteredDialogs())
                {
                    try
                    {
                        program.Switch(dialog);
                    }
                    catch (Exception)
                    {
                        // a dialog that fails to open binds nothing; the dialog switch test tells of it
                    }
                }
                string[] unplaced = program.UnplacedRibbonCommands();
                Assert.True(program.Close());
                Assert.Empty(unplaced);
            });
        }

        [Fact]
        public void NeuEmptiesTheFamilyAndTheRecentListOpensItAgainWithItsPersons()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));
                program.Switch(DallaNorApplication.DialogConstants.Person);
                program.Execute("Neu");
                Assert.Empty(program.PersonNames());
                program.OpenRecentFile(familyFile);
                Dictionary<string, string> window = program.Window();
                Assert.Equal(new[] { "Anna Huber", "Karl Huber", "Maria Huber" }, program.PersonNames());
                Assert.Equal("True", window["personTreeShown"]);
                Assert.Equal("Karl Huber", window["currentPerson"]);
                // a larger family saved, then the first one opened again: the Personen tree names its persons alone
                program.LoadFamily("0 HEAD\n1 CHAR UTF-8\n0 @I9@ INDI\n1 NAME Josef /Bauer/\n0 TRLR\n", folder);
                program.SaveFamily(Path.Combine(folder, "gross.pfy"));
                program.OpenRecentFile(familyFile);
                Assert.Equal(new[] { "Anna Huber", "Karl Huber", "Maria Huber" }, program.OnProgram(main => ProgramHost.All(main).OfType<TreeView>().SelectMany(t => t.Nodes.Cast<TreeNode>())
                    .First(n => n.Text == "Namen").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void ThePersonShownLastOpensThePersonDialogFromTheTree()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.OpenRecentFile(program.SaveFamily(Path.Combine(folder, "huber.pfy")));
                program.Switch(DallaNorApplication.DialogConstants.HomePage);
                string shown = program.SelectCurrentPersonInTree();
                Assert.True(program.Close());
                Assert.Equal(DallaNorApplication.DialogConstants.Person, shown);
            });
        }

        [Fact]
        public void TheToolBarNavigatesAndStaysShownInTheClassicMenuWhenThePersonDialogOpens()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Execute("MenuAnzeigen");
                try
                {
                    program.Switch(DallaNorApplication.DialogConstants.Person);
                    Dictionary<string, string> window = program.Window();
                    Assert.Equal("True", window["toolBarShown"]);
                    Assert.EndsWith(",Personen", window["menus"]);
                    Assert.Equal("True", window["menusInARow"]);
                    program.ClickToolBar("Start");
                    Assert.Equal(DallaNorApplication.DialogConstants.HomePage, program.Window()["current"]);
                    program.ClickToolBar("<");
                    Assert.Equal(DallaNorApplication.DialogConstants.Person, program.Window()["current"]);
                    program.ClickToolBar(">");
                    Assert.Equal(DallaNorApplication.DialogConstants.HomePage, program.Window()["current"]);
                }
                finally
                {
                    // the choice is kept for the next start: the ribbon comes back for the other tests
                    program.Execute("RibbonAnzeigen");
                }
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void VerwerfenOnAChangedPersonLeavesItInTheClassicMenuWithTheToolBarSettled()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Execute("MenuAnzeigen");
                try
                {
                    program.Switch(DallaNorApplication.DialogConstants.Person);
                    program.Type("_txtFirstName", "Karla");
                    program.ClickToolBar("Verwerfen");
                    // the person dialog's tool strips, hidden once it is left, no longer pull the splitter to and fro
                    Assert.Equal(0, program.SplitterMoves(2000));
                    Assert.Equal(DallaNorApplication.DialogConstants.HomePage, program.Window()["current"]);
                }
                finally
                {
                    program.Execute("RibbonAnzeigen");
                }
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void TheClassicMenusHistoryItemsGoBackAndForwardThroughPersonsAndDialogs()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Execute("MenuAnzeigen");
                try
                {
                    program.Switch(DallaNorApplication.DialogConstants.Person);
                    program.OnProgram(main =>
                    {
                        var persons = main.GetService<IPersonService>();
                        persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Maria"));
                        return true;
                    });
                    program.ClickMenu("Gehe zu", "Vorige Person");
                    Assert.Equal("Karl Huber", program.Window()["currentPerson"]);
                    program.ClickMenu("Gehe zu", "Personenverlauf", "Maria Huber");
                    Assert.Equal("Maria Huber", program.Window()["currentPerson"]);
                    program.ClickToolBar("Start");
                    program.ClickToolBar("Voriger Dialog");
                    Assert.Equal(DallaNorApplication.DialogConstants.Person, program.Window()["current"]);
                }
                finally
                {
                    program.Execute("RibbonAnzeigen");
                }
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void TheRibbonsHistoryMenusGoToThePersonAndTheDialogPicked()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                program.OnProgram(main =>
                {
                    var persons = main.GetService<IPersonService>();
                    persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Maria"));
                    persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Anna"));
                    return true;
                });
                // Personen, Gehe zu: the entry Vorige Person goes one person back, then Karl Huber picked from the menu, opened anew
                program.ClickInRibbonMenu("Gehe zu", ApplicationCommands.GotoPreviousPerson.Name);
                program.ClickInRibbonMenu("Gehe zu", ApplicationCommands.GotoPreviousPerson.Name, "Karl Huber");
                Assert.Equal("Karl Huber", program.Window()["currentPerson"]);
                // the same forward: Nächste Person goes to Maria, then Anna Huber picked from the menu
                program.ClickInRibbonMenu("Gehe zu", ApplicationCommands.GotoNextPerson.Name);
                program.ClickInRibbonMenu("Gehe zu", ApplicationCommands.GotoNextPerson.Name, "Anna Huber");
                Assert.Equal("Anna Huber", program.Window()["currentPerson"]);
                program.Switch(DallaNorApplication.DialogConstants.HomePage);
                program.Switch(DallaNorApplication.DialogConstants.Rules);
                // Start, Navigation, Voriger Dialog: two dialogs back
                program.ClickInRibbonMenu(ApplicationCommands.GoPreviousDialog.Name, "Person");
                Assert.Equal(DallaNorApplication.DialogConstants.Person, program.Window()["current"]);
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void TheRibbonsPageAndLocationHistoryMenusGoToThePageAndTheLocationPicked()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.Execute("MiveniaWeb");
                program.OnProgram(main => DialogNavigationHelper.NavigateToUrl("www.berger-familie.de") && DialogNavigationHelper.NavigateToUrl("www.example.com"));
                // Verwaltung, Web: Vorige Seite two pages back, then Nächste Seite two pages forward
                program.ClickInRibbonMenu(ApplicationCommands.GotoPreviousBrowserPage.Name, "http://www.example.org/");
                Assert.Equal("http://www.example.org/", program.OnProgram(main => main.GetService<IBrowserService>().Url));
                program.ClickInRibbonMenu(ApplicationCommands.GotoNextBrowserPage.Name, "https://www.example.com/");
                Assert.Equal("https://www.example.com/", program.OnProgram(main => main.GetService<IBrowserService>().Url));
                // Orte: new locations Wien, Linz, Salzburg opened one after another; Voriger Ort two back, Nächster Ort two forward
                program.OnProgram(main =>
                {
                    var locations = main.GetService<ILocationService>();
                    foreach (string city in new[] { "Wien", "Linz", "Salzburg" })
                    {
                        var location = com.mivenia.family.businessobjects.location.Location.FromUser(city);
                        location.City = city;
                        locations.OnLocationSelected(locations.AddLocation(location));
                    }
                    return true;
                });
                program.ClickInRibbonMenu(ApplicationCommands.GotoPreviousLocation.Name, "Wien");
                Assert.Equal("Wien", program.Shown("txtCity"));
                program.ClickInRibbonMenu(ApplicationCommands.GotoNextLocation.Name, "Salzburg");
                Assert.Equal("Salzburg", program.Shown("txtCity"));
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void RueckgaengigAndWiederholenUndoAndRedoAnEditOfThePersonAndSpeichernWritesIt()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));
                program.OpenRecentFile(familyFile);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string before = program.Shown("_txtMaidenName");
                program.Type("_txtMaidenName", "Maier");
                string[] edited = program.CommandStates("SaveDocument", "UndoAction", "RedoAction");
                program.Execute("UndoAction");
                string undone = program.Shown("_txtMaidenName");
                string[] afterUndo = program.CommandStates("UndoAction", "RedoAction");
                program.Execute("RedoAction");
                string redone = program.Shown("_txtMaidenName");
                program.Execute("SaveDocument");
                string written = File.ReadAllText(familyFile);
                Assert.True(program.Close());
                Assert.Equal(new[] { "Enabled", "Enabled", "Disabled" }, edited);
                Assert.Equal(before, undone);
                Assert.Equal(new[] { "Disabled", "Enabled" }, afterUndo);
                Assert.Equal("Maier", redone);
                Assert.Contains("nameAtBirth=\"Maier\"", written);
            });
        }

        [Fact]
        public void BeendenAsksOnceAndEndsTheProgram()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                string[] questions = program.Execute("Beenden");
                Assert.Single(questions);
                Assert.True(program.Ended());
            });
        }

        [Fact]
        public void ThePersonPickedInTheToolBarsHistoryIsNamedInTheInfoPanelWithoutHashes()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Execute("MenuAnzeigen");
                try
                {
                    program.Switch(DallaNorApplication.DialogConstants.Person);
                    string shown = program.OnProgram(main =>
                    {
                        var persons = main.GetService<IPersonService>();
                        persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Maria"));
                        persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Anna"));
                        // Karl Huber picked in the tool bar's person combo, as its selection does, and the mouse rests on the combo
                        ToolStripComboBox combo = ProgramHost.All(main).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).First();
                        combo.Items.OfType<ToolStripItem>().First(i => i.Text == "Karl Huber").PerformClick();
                        typeof(ToolStripItem).GetMethod("OnMouseHover", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { EventArgs.Empty });
                        // the window made narrower: the info panel prints its texts anew
                        main.Width -= 100;
                        return ProgramHost.All(DialogManagerBase.Instanz.ActiveDialog).First(c => c.Name == "_lblWizardStep").Text;
                    });
                    Assert.Equal("Aus dem Verlauf gewählt: Karl Huber", shown);
                }
                finally
                {
                    program.Execute("RibbonAnzeigen");
                }
                Assert.True(program.Close());
            });
        }
    }
}
