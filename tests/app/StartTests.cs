using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.files;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.Interfaces;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.gedcom;
using Ribbon = Elegant.Ui.Ribbon;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.app
{
    /// <summary>
    /// The program run through its own Main in an application domain of its own (the application and
    /// the dialog manager are statics): the test waits for the home page and then works the main window
    /// from outside, on its thread.
    /// </summary>
    public sealed partial class ProgramHost : MarshalByRefObject
    {
        public const string Familie =
            "0 HEAD\n1 CHAR UTF-8\n1 GEDC\n2 VERS 5.5\n" +
            "0 @I1@ INDI\n1 NAME Karl /Huber/\n1 SEX M\n1 BIRT\n2 DATE 1890\n2 PLAC Wien\n1 FAMS @F1@\n" +
            "0 @I2@ INDI\n1 NAME Maria /Huber/\n1 SEX F\n1 BIRT\n2 DATE 1895\n2 PLAC Linz\n1 FAMS @F1@\n" +
            "0 @I3@ INDI\n1 NAME Anna /Huber/\n1 SEX F\n1 BIRT\n2 DATE 1920\n2 PLAC Wien\n1 FAMC @F1@\n" +
            "0 @F1@ FAM\n1 HUSB @I1@\n1 WIFE @I2@\n1 CHIL @I3@\n1 MARR\n2 DATE 1919\n2 PLAC Wien\n" +
            "0 TRLR\n";

        private Thread _ui;
        private volatile bool _mainReturned;
        private Hauptdialog _main;
        private readonly List<string> _errors = new List<string>();

        /// <summary>Runs the given action in a fresh application domain with a host in it.</summary>
        public static void Run(Action<ProgramHost> test)
        {
            AppDomain domain = AppDomain.CreateDomain("program", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            ProgramHost host = null;
            try
            {
                host = (ProgramHost)domain.CreateInstanceAndUnwrap(typeof(ProgramHost).Assembly.FullName, typeof(ProgramHost).FullName);
                test(host);
            }
            finally
            {
                // a test that failed before closing leaves the program running: it is closed here
                if (host != null && host.Running)
                {
                    host.Close();
                }
                // The domain is not unloaded: under Mono a program started in a later domain after an
                // unload aborts the process (class.c assertion while the spell checker builds its
                // tables). The ended domains stay until the test process ends.
            }
        }

        /// <summary>
        /// Runs a test on the program's own default settings: the user's settings file is taken away while the
        /// test runs and put back afterwards, so neither the user's choices nor the test's changes reach the other.
        /// </summary>
        public static void KeepingUserSettings(Action test)
        {
            string config = Path.Combine(FileNames.UserConfigFolder, FileNames.ApplicationName + ".exe.config");
            byte[] before = File.Exists(config) ? File.ReadAllBytes(config) : null;
            try
            {
                File.Delete(config);
                test();
            }
            finally
            {
                if (before == null)
                {
                    File.Delete(config);
                }
                else
                {
                    File.WriteAllBytes(config, before);
                }
            }
        }

        /// <summary>Whether the program's window thread still runs.</summary>
        public bool Running
        {
            get { return _ui != null && _ui.IsAlive && _main != null; }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Starts Program.Main on a thread of its own and waits until the home page is shown.</summary>
        public void Start(params string[] args)
        {
            _ui = new Thread(() =>
            {
                // the program opens the most recent file at its start: each run starts with the list emptied
                // (on the program's thread, which so owns the first control)
                FileNames.RecentFileItemsCreate(new MruStripMenuInline(new ToolStripMenuItem(), new ToolStripMenuItem(), null, null, 6));
                FileNames.RecentFileListClear();
                // errors of the dialogs are recorded for the test instead of ending the program
                System.Windows.Forms.Application.ThreadException += (sender, e) =>
                {
                    string[] lines = (e.Exception.StackTrace ?? "").Split('\n');
                    string[] own = lines.Where(l => l.Contains("com.mivenia.family")).Take(3).ToArray();
                    _errors.Add(e.Exception.GetType().Name + ": " + e.Exception.Message + " @" + string.Join(" <", own.Length > 0 ? own : lines.Take(8)));
                };
                Program.Main(args);
                _mainReturned = true;
            }) { IsBackground = true };
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            DateTime end = DateTime.Now.AddMinutes(2);
            while (DateTime.Now < end && _ui.IsAlive)
            {
                Thread.Sleep(500);
                try
                {
                    _main = _main ?? System.Windows.Forms.Application.OpenForms.OfType<Hauptdialog>().FirstOrDefault();
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                if (AnswerBox())
                {
                    continue;
                }
                // the window's load runs with the log events off: it has ended once they are on again
                if (_main != null && _main.IsHandleCreated && Ui(() => DialogManagerBase.Instanz.CurrentDialog?.Name == ((DallaNorApplication)Application.Instanz).DialogNameHome && !LogManager.EventsDisabled
                    && !System.Windows.Forms.Application.OpenForms.OfType<XMessageBoxForm>().Any()))
                {
                    return;
                }
            }
            throw new TimeoutException("the home page did not come up");
        }

        private T Ui<T>(Func<T> read)
        {
            IAsyncResult call = _main.BeginInvoke(read);
            while (!call.AsyncWaitHandle.WaitOne(500))
            {
                AnswerBox();
            }
            return (T)_main.EndInvoke(call);
        }

        /// <summary>
        /// Answers a box the program shows with Yes or OK, as a user does: its questions, and the notices it
        /// shows by itself at any time (offline, the online check's warning).
        /// </summary>
        private bool AnswerBox()
        {
            XMessageBoxForm question;
            string text;
            try
            {
                question = System.Windows.Forms.Application.OpenForms.OfType<XMessageBoxForm>().FirstOrDefault();
                text = question == null ? null : string.Join(" ", All(question).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
            }
            catch (Exception e) when (e is InvalidOperationException || e is NullReferenceException)
            {
                // the program's thread changed its forms (or was still building the box) while this thread looked:
                // looked at again at the next poll
                return false;
            }
            if (question == null)
            {
                return false;
            }
            _questions.Add(text);
            question.BeginInvoke((MethodInvoker)(() => All(question).OfType<Button>().First(b => b.Visible && (b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK)).PerformClick()));
            return true;
        }

        /// <summary>The control's children and all their children, as the tests look for them.</summary>
        internal static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>What the started program shows and holds, as name and value.</summary>
        public Dictionary<string, string> Facts()
        {
            return Ui(() =>
            {
                var facts = new Dictionary<string, string>();
                facts["application"] = Application.Instanz.GetType().Name;
                facts["mainDialog"] = (((DallaNorApplication)Application.Instanz).MainDialog == _main).ToString();
                facts["services"] = string.Join(",", new[]
                {
                    _main.GetService<IPersonService>() != null ? "person" : null,
                    _main.GetService<ILocationService>() != null ? "location" : null,
                    _main.GetService<IMapService>() != null ? "map" : null,
                    _main.GetService<IBrowserService>() != null ? "browser" : null,
                    _main.GetService<IMessageService>() != null ? "message" : null,
                    _main.GetService<IDialogWechselService>() != null ? "dialogswitch" : null,
                    _main.GetService<ICurrentBoService>() == _main ? "currentbo" : null,
                    _main.GetService<IMenuService>() == _main ? "menu" : null,
                    _main.GetService<IToolStripService>() == _main ? "toolstrip" : null,
                    Application.Instanz.HasRootService<IImageService>() ? "image" : null
                }.Where(s => s != null));
                Ribbon ribbon = All(_main).OfType<Ribbon>().Single();
                facts["ribbonTabs"] = string.Join(",", ribbon.TabPages.Select(p => p.Text));
                facts["ribbonVisible"] = ribbon.Visible.ToString();
                facts["applicationMenu"] = (ribbon.ApplicationButtonPopup != null).ToString();
                facts["menus"] = string.Join(",", _main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                facts["navigationTree"] = All(_main).OfType<NavTreeForm>().Single().Visible.ToString();
                facts["personTree"] = All(_main).OfType<TreeView>().Where(t => t.FindForm() == _main).First().Nodes.Count.ToString();
                DialogBase home = DialogManagerBase.Instanz.CurrentDialog;
                facts["current"] = home.Name;
                facts["currentShown"] = home.EmbeddedDialog.GetType().Name + ":" + home.Visible;
                return facts;
            });
        }

        /// <summary>Reads a GEDCOM family into the running program's person service.</summary>
        public int LoadFamily(string gedcom, string folder)
        {
            string fileName = Path.Combine(folder, "familie.ged");
            File.WriteAllText(fileName, gedcom);
            return Ui(() =>
            {
                FileNames.SaveAsFileName = Path.Combine(folder, "familie.pfy");
                var document = new GedcomDocument();
                document.Load(fileName);
                IPersonService persons = _main.GetService<IPersonService>();
                persons.ParseGedcomDocument(document, null);
                return persons.PersonList.Count();
            });
        }

        /// <summary>Saves the loaded family to a family file and returns its name.</summary>
        public string SaveFamily(string fileName)
        {
            return Ui(() =>
            {
                FileNames.SaveAsFileName = fileName;
                _main.GetService<IPersonService>().SaveToFile();
                FileNames.SaveAsFileName = null;
                return fileName;
            });
        }

        public string[] PersonNames()
        {
            return Ui(() => _main.GetService<IPersonService>().PersonList.Select(p => p.Rufname + " " + p.Nachname).OrderBy(n => n).ToArray());
        }

        public string[] RegisteredDialogs()
        {
            return Ui(() => DialogManagerBase.Instanz.RegisteredDialogs);
        }

        /// <summary>
        /// Switches the main window to the dialog (for the person and location dialog by selecting the
        /// family's first person or location, as the navigation does) and returns the dialog shown
        /// and the texts it displays: switched, name, visible, the errors raised, the texts.
        /// </summary>
        public string[] Switch(string dialogName)
        {
            _errors.Clear();
            bool switched = Ui(() =>
            {
                if (dialogName == DallaNorApplication.DialogConstants.Person)
                {
                    var persons = _main.GetService<IPersonService>();
                    persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Karl"));
                    return true;
                }
                if (dialogName == DallaNorApplication.DialogConstants.Location)
                {
                    var locations = _main.GetService<ILocationService>();
                    locations.OnLocationSelected(locations.AllLocations.First());
                    return true;
                }
                return _main.Dialogwechsel(dialogName);
            });
            Thread.Sleep(1000);
            return Ui(() =>
            {
                DialogBase current = DialogManagerBase.Instanz.CurrentDialog;
                var texts = new List<string> { switched.ToString(), current?.Name, current != null && current.Visible ? "visible" : "hidden", string.Join(" / ", _errors) };
                foreach (Control control in current == null ? Enumerable.Empty<Control>() : All(current))
                {
                    texts.Add(control.Text);
                    if (control is DataGridView grid)
                    {
                        texts.AddRange(grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.FormattedValue)));
                    }
                    if (control is TreeView tree)
                    {
                        texts.AddRange(Nodes(tree.Nodes).Select(n => n.Text));
                    }
                    if (control is ListBox list)
                    {
                        texts.AddRange(list.Items.Cast<object>().Select(Convert.ToString));
                    }
                }
                return texts.ToArray();
            });
        }

        /// <summary>Selects the navigation tree's node with the given label, as a click does, and returns the dialog then shown.</summary>
        public string SelectInNavigationTree(string label)
        {
            return Ui(() =>
            {
                TreeView tree = All(_main).OfType<NavTreeForm>().Single().Controls.OfType<TreeView>().Single();
                tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Text == label);
                return DialogManagerBase.Instanz.CurrentDialog.Name;
            });
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>Runs the work on the program's thread with its main window (a lambda that captures nothing crosses the domain).</summary>
        public T OnProgram<T>(Func<Hauptdialog, T> work)
        {
            return Ui(() => work(_main));
        }

        /// <summary>Runs the work on the program's thread with its main window and the argument (a lambda that captures nothing crosses the domain).</summary>
        public T OnProgram<T>(Func<Hauptdialog, string, T> work, string argument)
        {
            return Ui(() => work(_main, argument));
        }

        public string[] Errors()
        {
            return _errors.ToArray();
        }

        /// <summary>Runs a test's own static job on the program's thread with the main window and returns what it reports.</summary>
        public string[] OnProgramThread(Func<Hauptdialog, string, string[]> job, string argument)
        {
            return Ui(() => job(_main, argument));
        }

        /// <summary>Runs the job as <see cref="OnProgramThread"/> does, but answers none of the program's boxes meanwhile: the job answers them.</summary>
        public string[] OnProgramThreadUnanswered(Func<Hauptdialog, string, string[]> job, string argument)
        {
            return (string[])_main.Invoke((Func<string[]>)(() => job(_main, argument)));
        }

        /// <summary>The text the named control of the current dialog shows.</summary>
        public string Shown(string controlName)
        {
            return Ui(() => All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == controlName).Text);
        }

        /// <summary>Types the text into the named box of the current dialog, leaves it and saves the dialog as its Ja does.</summary>
        public bool EnterAndSave(string boxName, string text)
        {
            return Ui(() =>
            {
                DialogBase current = DialogManagerBase.Instanz.CurrentDialog;
                Control box = All(current).First(c => c.Name == boxName);
                // the box's tab is brought to the front, as the user opens it
                for (Control parent = box.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is TabPage page)
                    {
                        ((TabControl)page.Parent).SelectedTab = page;
                    }
                }
                box.Text = text;
                foreach (Binding binding in box.DataBindings)
                {
                    binding.WriteValue();
                }
                return ((ISave)current.EmbeddedDialog).SaveDialog();
            });
        }

        /// <summary>The forms still open, as "Type: text", to tell why closing did not end Main.</summary>
        public string[] OpenForms()
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ": " + f.Text).ToArray();
        }

        private readonly List<string> _questions = new List<string>();

        /// <summary>The boxes answered with Yes or OK.</summary>
        public string[] Questions()
        {
            return _questions.ToArray();
        }

        /// <summary>Closes the main window as the user does, answers its boxes with Yes or OK and tells whether Main returned.</summary>
        public bool Close()
        {
            _main.BeginInvoke((MethodInvoker)_main.Close);
            DateTime end = DateTime.Now.AddMinutes(1);
            // a notice the program shows by itself (offline, the online check's warning) keeps the window from
            // closing while it is open: the close is asked again once no box has been open for a while
            DateTime ask = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end && _ui.IsAlive)
            {
                Thread.Sleep(500);
                if (AnswerBox())
                {
                    ask = DateTime.Now.AddSeconds(10);
                }
                else if (DateTime.Now > ask)
                {
                    try
                    {
                        _main.BeginInvoke((MethodInvoker)_main.Close);
                    }
                    catch (InvalidOperationException)
                    {
                        // the window is gone already
                    }
                    ask = DateTime.Now.AddSeconds(10);
                }
            }
            return _ui.Join(TimeSpan.FromSeconds(10)) && _mainReturned;
        }
    }

    /// <summary>
    /// The program's start: Main shows the splash, sets the application, builds the main window with its
    /// services and shows the home page; closing the window ends Main.
    /// </summary>
    [Collection("Programm")]
    public class StartTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "programtests-" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MainShowsTheMainWindowWithItsServicesAndTheHomePageAndClosingEndsIt()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                Dictionary<string, string> facts = program.Facts();
                Assert.Equal("DallaNorApplication", facts["application"]);
                Assert.Equal("True", facts["mainDialog"]);
                Assert.Equal("person,location,map,browser,message,dialogswitch,currentbo,menu,toolstrip,image", facts["services"]);
                Assert.Equal("Start,Personen,Orte,Grafik,Verwaltung,Bilddatenbank", facts["ribbonTabs"]);
                Assert.Equal("True", facts["ribbonVisible"]);
                Assert.Equal("True", facts["applicationMenu"]);
                Assert.StartsWith("Datei,Bearbeiten,Ansicht,Gehe zu,", facts["menus"]);
                Assert.Equal("True", facts["navigationTree"]);
                Assert.NotEqual("0", facts["personTree"]);
                Assert.Equal(DallaNorApplication.DialogConstants.HomePage, facts["current"]);
                Assert.Equal("DlgStartVerwaltung:True", facts["currentShown"]);
                Assert.Equal(DallaNorApplication.DialogConstants.PersonList, program.SelectInNavigationTree("Personenliste"));
                Assert.Equal(DallaNorApplication.DialogConstants.PersonAdmin, program.SelectInNavigationTree("Personenverwaltung (0)"));
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void AFamilyFileNamedOnTheCommandLineIsOpened()
        {
            string familyFile = Path.Combine(folder, "huber.pfy");
            ProgramHost.Run(program =>
            {
                program.Start();
                Assert.Equal(3, program.LoadFamily(ProgramHost.Familie, folder));
                program.SaveFamily(familyFile);
                Assert.True(program.Close());
            });
            ProgramHost.Run(program =>
            {
                program.Start(familyFile);
                Assert.Equal(new[] { "Anna Huber", "Karl Huber", "Maria Huber" }, program.PersonNames());
                Assert.True(program.Close());
            });
        }

        [Fact]
        public void TheHomePagesVCardExportLinkLeadsToThePersonDialogWithItsVCardExport()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // the family is opened from its file, as the user does
                program.OpenRecentFile(program.SaveFamily(Path.Combine(folder, "huber.pfy")));
                program.Switch(DallaNorApplication.DialogConstants.HomePage);
                string[] shown = program.OnProgramThread(ClickLink, "linkLabelVCard");
                Assert.True(program.Close());
                Assert.Equal(new[] { DallaNorApplication.DialogConstants.Person, "Huber", "True" }, shown);
            });
        }

        [Fact]
        public void ThePersonListsColumnButtonIsNotCoveredByTheInLawsBox()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // Karl becomes Stammhalter by his person page's box, so the Personenliste shows its in-laws box
                program.Switch(DallaNorApplication.DialogConstants.Person);
                Assert.True(program.OnProgram(TickStammhalterBox));
                program.SelectInNavigationTree("Personenliste");
                string[] found = program.OnProgramThread(ControlAtColumnButton, null);
                Assert.True(program.Close());
                Assert.Equal(new[] { "Angeheiratete anzeigen", "configureButton" }, found);
            });
        }

        private static bool TickStammhalterBox(Hauptdialog main)
        {
            ((CheckBox)ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).Single(c => c.Name == "_chkWriteDataToGedcom")).Checked = true;
            return main.GetService<IPersonService>().Stammhalter != null;
        }

        /// <summary>The in-laws box's text and the name of the control a click at the column button's centre reaches.</summary>
        private static string[] ControlAtColumnButton(Hauptdialog main, string unused)
        {
            Control[] controls = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).ToArray();
            Control button = controls.Single(c => c.Name == "configureButton");
            Control clicked = button.Parent.GetChildAtPoint(new System.Drawing.Point(button.Left + button.Width / 2, button.Top + button.Height / 2));
            return new[] { controls.Single(c => c.Name == "checkboxDescendeant").Text, clicked?.Name };
        }

        /// <summary>Clicks the home page's link as a user does; returns the dialog then shown, the last name of its person and whether it offers the vCard export.</summary>
        private static string[] ClickLink(Hauptdialog main, string link)
        {
            LinkLabel label = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).OfType<LinkLabel>().Single(l => l.Name == link);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
            DialogBase current = DialogManagerBase.Instanz.CurrentDialog;
            return new[] { current.Name, main.GetService<IPersonService>().CurrentPerson?.Nachname, ProgramHost.All(current).Any(c => c.Name == "vCardExportLink").ToString() };
        }
    }
}
