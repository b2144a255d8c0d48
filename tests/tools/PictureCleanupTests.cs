/*
 * Drives the running program through ProgramHost to check four picture features: catalogue cleanup
 * deleting only a picture no person holds any more, a turned portrait written turned together with
 * its catalogue entry, choosing a portrait through the file dialog, and opening the light box.
 * Each test gets its own temp folder, created in the constructor and removed in Dispose, and the
 * family is loaded into it so the picture folder lands there too. Work on the program's objects is
 * passed as lambdas to OnProgram. Dialogs are started with BeginInvoke and then polled every 300
 * ms for up to 20 seconds. Texts and Controls walk control trees to read or find what a dialog
 * shows.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using Xunit;

namespace com.mivenia.tests.tools
{
    /// <summary>
    /// Bildkatalog bereinigen in the started program: a picture that was taken off its person is deleted
    /// from the family's picture folder, the two pictures the person shown in the person dialog still holds stay.
    /// </summary>
    [Collection("Programm")]
    public class PictureCleanupTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the GUID gives every test a separate folder
        /// and saved files of one test never meet another's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "picturecleanuptests-" + Guid.NewGuid().ToString("N"));

        public PictureCleanupTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the saved family file and the picture folder
            // written beside it.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Yields the control's own text first, then every descendant's text depth-first, so a
        /// message box's label text ends up in the joined report.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> Texts(Control control)
        {
            return new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts));
        }

        [Fact]
        public void CleaningUpTheCatalogDeletesOnlyThePictureNoPersonShows()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // The returned path is saved over again later, so every save writes the same
                // family file.
                string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));

                // Karl gets three pictures, all are saved into the picture folder; then one is taken off him again,
                // and the person dialog shows him with the two he keeps
                string[] locators = program.OnProgram(main =>
                {
                    var persons = main.GetService<IPersonService>();
                    var found = new[] { "portrait.png", "taufe.png", "hochzeit.png" }.Select(name =>
                    {
                        // The GUID prefix keeps the three source files apart in the shared system
                        // temp folder, outside the picture folder being checked.
                        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
                        using (var bitmap = new Bitmap(40, 30))
                        {
                            bitmap.Save(file, ImageFormat.Png);
                        }
                        // The returned locator is the name the picture gets in the picture folder,
                        // as the file checks below use it with ".png".
                        return persons.PictureService.RegisterOrigin(new PictureOrigin { FileName = file }, true);
                    }).ToArray();
                    persons.PersonList.First(p => p.Rufname == "Karl").PhotoPathes = found;
                    return found;
                });
                // This save writes all three pictures into the picture folder.
                program.SaveFamily(familyFile);
                // Keeps the first two locators and drops the third, so locators[2] is the one
                // picture no person holds.
                program.OnProgram(main => main.GetService<IPersonService>().PersonList.First(p => p.Rufname == "Karl").PhotoPathes = main.GetService<IPersonService>().PersonList.First(p => p.Rufname == "Karl").PhotoPathes.Take(2).ToArray());
                program.SaveFamily(familyFile);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string pictures = Path.Combine(folder, "huber-photos");
                // Checked before cleanup so that the third file missing later can only come from
                // the cleanup itself.
                Assert.True(File.Exists(Path.Combine(pictures, locators[0] + ".png")) && File.Exists(Path.Combine(pictures, locators[2] + ".png")));

                // BeginInvoke posts the cleanup handler and returns at once, so OnProgram is not
                // held up while the result box is open; the comparison with null only gives
                // OnProgram a value to return.
                program.OnProgram(main => main.BeginInvoke((EventHandler)main.cleanupProjectImagesHandler, null, EventArgs.Empty) != null);
                string report = null;
                // Tries at most for 20 seconds, sleeping 300 ms after each try that finds no box,
                // and stops once a report has been read.
                for (DateTime end = DateTime.Now.AddSeconds(20); report == null && DateTime.Now < end; Thread.Sleep(300))
                {
                    // the result is told in a box, answered with OK
                    report = program.OnProgram(main =>
                    {
                        XMessageBoxForm box = System.Windows.Forms.Application.OpenForms.OfType<XMessageBoxForm>().FirstOrDefault();
                        if (box == null)
                        {
                            // Null keeps the polling loop going.
                            return null;
                        }
                        string text = string.Join(" ", Texts(box));
                        // The close is posted so it runs after the text has been collected.
                        box.BeginInvoke((MethodInvoker)box.Close);
                        return text;
                    });
                }

                // The report must count exactly one deleted picture.
                Assert.Contains("1 Bilder", report);
                Assert.True(File.Exists(Path.Combine(pictures, locators[0] + ".png")) && File.Exists(Path.Combine(pictures, locators[1] + ".png")));
                Assert.False(File.Exists(Path.Combine(pictures, locators[2] + ".png")));
                // Both sides are sorted, so the check holds regardless of the order GetAllImages
                // lists the files in, but still requires exactly the two kept pictures.
                Assert.Equal(new[] { locators[0] + ".png", locators[1] + ".png" }.OrderBy(f => f), program.OnProgram(main => main.GetService<IPersonService>().PictureService.GetAllImages().Select(Path.GetFileName).ToArray()).OrderBy(f => f));
                Assert.Empty(program.Errors());
            });
        }

        [Fact]
        public void ATurnedPortraitIsSavedTurned()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));

                // Karl's portrait, 40 wide and 30 high, is chosen and turned to the right, as the person dialog registers them, and saved
                string[] locators = program.OnProgram((main, file) =>
                {
                    // The source is 40 wide and 30 high so that a quarter turn shows as swapped
                    // width and height.
                    using (var bitmap = new Bitmap(40, 30))
                    {
                        bitmap.Save(file, ImageFormat.Png);
                    }
                    var service = main.GetService<IPersonService>().PictureService;
                    string chosen = service.RegisterOrigin(new PictureOrigin { FileName = file }, false);
                    // Registers the same file again with RotationAngle 1, giving a second locator
                    // for the turned picture; only that one is given to the person.
                    string turned = service.RegisterOrigin(new PictureOrigin { FileName = file, RotationAngle = 1 }, false);
                    main.GetService<IPersonService>().PersonList.First(p => p.Rufname == "Karl").PhotoPathes = new[] { turned };
                    return new[] { chosen, turned };
                }, Path.Combine(folder, "portrait.png"));
                program.SaveFamily(familyFile);

                // the saved picture is turned, and the catalogue keeps the turn on the chosen picture
                string pictures = Path.Combine(folder, "huber-photos");
                using (var saved = new Bitmap(Path.Combine(pictures, locators[1] + ".png")))
                {
                    // 40 by 30 turned becomes 30 by 40, which proves the saved file holds the
                    // turned pixels.
                    Assert.Equal(new Size(30, 40), saved.Size);
                }
                var catalogue = new System.Xml.XmlDocument();
                catalogue.Load(Path.Combine(pictures, "PictureRepository.pfy"));
                // Finds the catalogue entry whose LocatorId is the turned picture's locator.
                var entry = (System.Xml.XmlElement)catalogue.SelectSingleNode("//Assignment[@LocatorId='" + locators[1] + "']");
                // Joining both attributes checks in one assertion that Uncut names the unturned
                // picture's locator and that RotationAngle is 1.
                Assert.Equal(locators[0] + " 1", entry.GetAttribute("Uncut") + " " + entry.GetAttribute("RotationAngle"));
                Assert.Empty(program.Errors());
            });
        }

        [Fact]
        public void APortraitIsChosenFromAFileInThePersonDialog()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string file = Path.Combine(folder, "portrait.png");
                using (var bitmap = new Bitmap(40, 30))
                {
                    bitmap.Save(file, ImageFormat.Png);
                }

                // Personenbild wählen opens the file dialog; the file is typed into it and opened
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)(() => ((DialogBase)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog).GetCommand("AddPersonImage").Execute())) != null);
                bool opened = false;
                for (DateTime end = DateTime.Now.AddSeconds(20); !opened && DateTime.Now < end; Thread.Sleep(300))
                {
                    opened = program.OnProgram((main, name) =>
                    {
                        // The file dialog is recognised as an open form holding a combo box and a
                        // button labelled "Open", so this depends on the dialog showing English
                        // button text.
                        Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => Controls(f).OfType<ComboBox>().Any() && Controls(f).OfType<Button>().Any(b => b.Text == "Open"));
                        if (dialog == null)
                        {
                            return false;
                        }
                        // The first combo box that is not a DropDownList is the one text can be
                        // typed into; a DropDownList only allows its listed items.
                        Controls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = name;
                        // The click is posted so the dialog closes after this lambda has returned.
                        dialog.BeginInvoke((MethodInvoker)Controls(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick);
                        return true;
                    }, file);
                }
                // On failure the message lists the open forms and recorded errors.
                Assert.True(opened, string.Join(" / ", program.OpenForms().Concat(program.Errors())));

                bool shown = false;
                for (DateTime end = DateTime.Now.AddSeconds(20); !shown && DateTime.Now < end; Thread.Sleep(300))
                {
                    // The portrait counts as shown once the person picture box holds an image;
                    // First throws if the box is not found.
                    shown = program.OnProgram(main => ((PictureBox)DialogManagerBase.Instanz.CurrentDialog.Controls.Find("pictureBoxPerson", true).First()).Image != null);
                }
                Assert.True(shown, string.Join(" / ", program.OpenForms().Concat(program.Errors())));
                Assert.Empty(program.Errors());
            });
        }

        [Fact]
        public void TheLightBoxOpensForAPersonWithAPictureAndItsTurnedCopy()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);

                // Karl holds two pictures and the first one's turned copy (the light box takes three or more), and is the current person
                program.OnProgram((main, file) =>
                {
                    var persons = main.GetService<IPersonService>();
                    // Two source files are written: the given path and the same path with "2.png"
                    // added.
                    string[] chosen = new[] { file, file + "2.png" }.Select(name =>
                    {
                        using (var bitmap = new Bitmap(40, 30))
                        {
                            bitmap.Save(name, ImageFormat.Png);
                        }
                        return persons.PictureService.RegisterOrigin(new PictureOrigin { FileName = name }, false);
                    }).ToArray();
                    string turned = persons.PictureService.RegisterOrigin(new PictureOrigin { FileName = file, RotationAngle = 1 }, false);
                    var karl = persons.PersonList.First(p => p.Rufname == "Karl");
                    // Three entries, the turned copy in the middle, because the light box needs at
                    // least three pictures.
                    karl.PhotoPathes = new[] { chosen[0], turned, chosen[1] };
                    // Makes this person the current one before the person dialog is switched to,
                    // so the dialog shows these pictures.
                    persons.OnPersonSelected(karl);
                    return true;
                }, Path.Combine(folder, "portrait.png"));
                program.Switch(DallaNorApplication.DialogConstants.Person);

                // Leuchtpult from the portrait's context menu
                program.OnProgram(main =>
                {
                    var portrait = (PictureBox)DialogManagerBase.Instanz.CurrentDialog.Controls.Find("pictureBoxPerson", true).First();
                    // Calls the protected OnMouseClick by reflection with a right click at (5, 5),
                    // as a real right click on the portrait would.
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(portrait, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                    // The context menu is read from a private field of the form holding the
                    // portrait.
                    var menu = (ContextMenuStrip)portrait.FindForm().GetType().GetField("_contextMenuStripPersonTools", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(portrait.FindForm());
                    // The item name is used as it stands; the true argument also searches
                    // sub-menus.
                    ToolStripItem item = menu.Items.Find("leuchtpultmitVergroesseruzngToolStripMenuItem", true).First();
                    return main.BeginInvoke((MethodInvoker)item.PerformClick) != null;
                });
                bool shown = false;
                for (DateTime end = DateTime.Now.AddSeconds(20); !shown && DateTime.Now < end; Thread.Sleep(300))
                {
                    shown = program.OnProgram(main =>
                    {
                        // The light box is found by the form's type name and must be visible; it
                        // is closed at once so the program can shut down.
                        Form popup = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "InfoPanelPopup" && f.Visible);
                        popup?.BeginInvoke((MethodInvoker)popup.Close);
                        return popup != null;
                    });
                }
                Assert.True(shown, string.Join(" / ", program.OpenForms().Concat(program.Errors())));
                Assert.Empty(program.Errors());
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control control)
        {
            // Yields every descendant depth-first but, unlike Texts, not the control itself.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }
    }
}
