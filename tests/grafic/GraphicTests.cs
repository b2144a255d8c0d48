using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.anwendungsdialog.person.grafic;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.businessobjects;
using Lassalle.Flow;
using com.mivenia.tests.app;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.grafic
{
    /// <summary>
    /// The family-tree graphic run through its own code: a person and the descendants are put on the diagram, laid
    /// out by generation and exported as a picture through the graphic's save dialog.
    /// </summary>
    [Collection("Familie")]
    public class GraphicTests
    {
        public GraphicTests()
        {
            Familienanwendung.StartenMitEinstellungen();
        }

        private static T Field<T>(object dialog, string name)
        {
            return (T)typeof(DlgGrafik).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        }

        /// <summary>Answers the next file dialog as a user does: keeps the file type it offers, types the name and saves.</summary>
        private static void AnswerSaveDialog(string fileName)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => ProgramHost.All(f).OfType<ComboBox>().Count() >= 2);
                if (dialog == null) return;
                timer.Stop();
                List<ComboBox> boxes = ProgramHost.All(dialog).OfType<ComboBox>().ToList();
                boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                ProgramHost.All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void DescendantsArePlacedByGenerationAndExportedAsPicture()
        {
            var johann = Familienanwendung.Familienmitglied("Johann", Gender.Male, "1900");
            var franz = Familienanwendung.Familienmitglied("Franz", Gender.Male, "1930", johann);
            var anna = Familienanwendung.Familienmitglied("Anna", Gender.Female, "1933", johann);
            var karl = Familienanwendung.Familienmitglied("Karl", Gender.Male, "1962", franz);
            var lisa = Familienanwendung.Familienmitglied("Lisa", Gender.Female, "1960", franz);
            var resources = Application.Instanz.GetRootService<IResourceManager>();
            var navigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var service = new PersonService(navigation);
            navigation.PersonService = service;
            string file = Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".png");

            using (var graphic = new DlgGrafik())
            {
                typeof(DlgGrafik).GetField("personService", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(graphic, service);
                IDiagramService diagram = graphic;
                diagram.ShowPerson(johann);
                diagram.ShowDescendantsOfLastAddedPerson();
                diagram.SwitchToOrientation(DlgGrafik.Orientierung.Sued);

                var nodes = Field<Dictionary<IPerson, Node>>(graphic, "_nodesByPerson");
                Assert.Equal(5, diagram.NumberShownPersons);
                Assert.Equal(4, Field<AddFlow>(graphic, "mFlow").Items.OfType<Link>().Count());
                // each generation on a row of its own, the grandchildren first and the grandfather last
                Assert.Equal(nodes[karl].Location.Y, nodes[lisa].Location.Y);
                Assert.Equal(nodes[franz].Location.Y, nodes[anna].Location.Y);
                Assert.True(nodes[karl].Location.Y < nodes[franz].Location.Y && nodes[franz].Location.Y < nodes[johann].Location.Y);

                AnswerSaveDialog(file);
                graphic.grafikSpeichernAlsBildHandler(null, EventArgs.Empty);
            }
            try
            {
                using (var image = Image.FromFile(file))
                {
                    Assert.Equal(ImageFormat.Png.Guid, image.RawFormat.Guid);
                    Assert.True(image.Height > 3 * 80);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// The graphic in the running program: a person whose box Rückgängig took away is shown again.
    /// </summary>
    [Collection("Programm")]
    public class GraphicUndoTests
    {
        [Fact]
        public void APersonTakenAwayByUndoIsShownAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "graphicundo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Graphics);
                string[] shown = program.OnProgramThread(UndoAndShowAgain, "Anna");
                Assert.True(program.Close());
                Assert.Equal(new[] { "2", "1", "2" }, shown);
            });
            Directory.Delete(folder, true);
        }

        /// <summary>Shows Karl and the named person, undoes until the person's box is gone and shows the person again; returns the boxes after each step.</summary>
        private static string[] UndoAndShowAgain(Hauptdialog main, string name)
        {
            var graphic = (DlgGrafik)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            IDiagramService diagram = graphic;
            IPersonService persons = main.GetService<IPersonService>();
            IPerson person = persons.PersonList.First(p => p.Rufname == name);
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == "Karl"));
            diagram.ShowPerson(person);
            var shown = new List<string> { diagram.NumberShownPersons.ToString() };
            // without a command around them, the box and its link are undone one at a time
            for (int i = 0; i < 3 && diagram.NumberShownPersons == 2; i++)
            {
                graphic.undoGrafixHandler(null, EventArgs.Empty);
            }
            shown.Add(diagram.NumberShownPersons.ToString());
            diagram.ShowPerson(person);
            shown.Add(diagram.NumberShownPersons.ToString());
            return shown.ToArray();
        }

        [Fact]
        public void ABoxDeletedWithItsMenuComesBackWithUndoAndIsLinkedAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "graphicdelete-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Graphics);
                string[] shown = program.OnProgramThread(DeleteUndoAndShowDaughter, "Karl");
                Assert.True(program.Close());
                Assert.Equal(new[] { "0", "1", "2", "1" }, shown);
            });
            Directory.Delete(folder, true);
        }

        /// <summary>Shows the named person, deletes the box with the box's menu, undoes and shows his daughter Anna; returns the boxes after each step and the links.</summary>
        private static string[] DeleteUndoAndShowDaughter(Hauptdialog main, string name)
        {
            var graphic = (DlgGrafik)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            IDiagramService diagram = graphic;
            IPersonService persons = main.GetService<IPersonService>();
            // the first box on the empty diagram is the selected one, which the box's menu deletes
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == name));
            ((ToolStripMenuItem)typeof(DlgGrafik).GetField("tsmiNode2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphic)).PerformClick();
            var shown = new List<string> { diagram.NumberShownPersons.ToString() };
            graphic.undoGrafixHandler(null, EventArgs.Empty);
            shown.Add(diagram.NumberShownPersons.ToString());
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == "Anna"));
            shown.Add(diagram.NumberShownPersons.ToString());
            var flow = (AddFlow)typeof(DlgGrafik).GetField("mFlow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphic);
            shown.Add(flow.Items.OfType<Link>().Count().ToString());
            return shown.ToArray();
        }

        [Fact]
        public void AGroupStaysAGroupAfterRedoAndItsPersonsAncestorsAreShown()
        {
            string folder = Path.Combine(Path.GetTempPath(), "graphicgroup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Graphics);
                string[] shown = program.OnProgramThread(GroupRedoAndShowAncestors, "Anna");
                Assert.True(program.Close());
                // grouping is off while the group is selected; Maria joins, and ungrouping takes the container away
                Assert.Equal(new[] { "Disabled", "3" }, shown);
            });
            Directory.Delete(folder, true);
        }

        /// <summary>Groups Karl and the named person, redoes, shows her descendants and ancestors with the group selected and ungroups; returns the grouping command's state and the boxes.</summary>
        private static string[] GroupRedoAndShowAncestors(Hauptdialog main, string name)
        {
            var graphic = (DlgGrafik)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            IDiagramService diagram = graphic;
            IPersonService persons = main.GetService<IPersonService>();
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == "Karl"));
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == name));
            var flow = (AddFlow)typeof(DlgGrafik).GetField("mFlow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphic);
            Action selectAll = () => flow.Nodes.Cast<Node>().ToList().ForEach(b => b.Selected = true);
            selectAll();
            graphic.grafikObjectsGroupHandler(null, EventArgs.Empty);
            graphic.redoGrafixHandler(null, EventArgs.Empty);
            var shown = new List<string> { graphic.GetCommand("GrafikGroupObjects").Status.ToString() };
            // a click on a member selects the group's container and all its members
            selectAll();
            diagram.ShowDescendantsOfLastAddedPerson();
            diagram.ShowAncestorsOfLastAddedPerson();
            selectAll();
            graphic.grafikObjectsUngroupHandler(null, EventArgs.Empty);
            shown.Add(flow.Nodes.Count.ToString());
            return shown.ToArray();
        }
    }

    /// <summary>
    /// The graphic in the running program: boxes centred by the Ausrichten menu have their middles on one line.
    /// </summary>
    [Collection("Programm")]
    public class GraphicAlignTests
    {
        [Fact]
        public void CentredBoxesHaveTheirMiddlesInTheMiddleOfTheSelection()
        {
            string folder = Path.Combine(Path.GetTempPath(), "graphicalign-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Graphics);
                string[] middles = program.OnProgramThread(CentreBoth, "Anna");
                Assert.True(program.Close());
                // father and daughter in one column (20 to 100) on two rows (20 to 100 and 180 to 260)
                Assert.Equal(new[] { "60", "60", "140", "140" }, middles);
            });
            Directory.Delete(folder, true);
        }

        /// <summary>Shows Karl and the named child laid out to the south, selects both, centres them across and then down; returns the middles.</summary>
        private static string[] CentreBoth(Hauptdialog main, string name)
        {
            var graphic = (DlgGrafik)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            IDiagramService diagram = graphic;
            IPersonService persons = main.GetService<IPersonService>();
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == "Karl"));
            diagram.ShowPerson(persons.PersonList.First(p => p.Rufname == name));
            diagram.SwitchToOrientation(DlgGrafik.Orientierung.Sued);
            var flow = (AddFlow)typeof(DlgGrafik).GetField("mFlow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphic);
            List<Node> boxes = flow.Nodes.Cast<Node>().ToList();
            boxes.ForEach(b => b.Selected = true);
            graphic.alingnCenterHorizontalHandler(null, EventArgs.Empty);
            graphic.alingnCenterVerticalHandler(null, EventArgs.Empty);
            return boxes.Select(b => (b.Rect.X + b.Rect.Width / 2).ToString()).Concat(boxes.Select(b => (b.Rect.Y + b.Rect.Height / 2).ToString())).ToArray();
        }
    }

    /// <summary>
    /// The graphic in the running program: the person dialog's "In der Grafik zeigen" with partner and children opens
    /// the graphic with every box in view.
    /// </summary>
    [Collection("Programm")]
    public class GraphicShowPersonTests
    {
        [Fact]
        public void InDerGrafikZeigenWithPartnerAndChildrenOpensWithEveryBoxInView()
        {
            string folder = Path.Combine(Path.GetTempPath(), "graphicshow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                // a second daughter, Rosa
                program.LoadFamily(ProgramHost.Familie.Replace("1 CHIL @I3@", "1 CHIL @I3@\n1 CHIL @I4@").Replace("0 @F1@", "0 @I4@ INDI\n1 NAME Rosa /Huber/\n1 SEX F\n1 BIRT\n2 DATE 1922\n1 FAMC @F1@\n0 @F1@"), folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                string[] shown = program.OnProgramThread(ShowWithRelatives, "Partner und Kinder");
                Assert.True(program.Close());
                // Karl, his wife Maria and their daughters Anna and Rosa, none outside the view
                Assert.Equal(new[] { "4" }, shown);
            });
            Directory.Delete(folder, true);
        }

        /// <summary>Runs the person dialog's "In der Grafik zeigen" for Karl, picks the named choice and OK; returns the boxes and those not wholly in view.</summary>
        private static string[] ShowWithRelatives(Hauptdialog main, string choice)
        {
            var person = (DlgPerson)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.OfType<DlgAddPersonTofGrafic>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                ProgramHost.All(dialog).OfType<RadioButton>().First(r => r.Text == choice).Checked = true;
                ProgramHost.All(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            timer.Start();
            person.personShowInGrafixHandler(null, EventArgs.Empty);
            var graphic = (DlgGrafik)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            var flow = (AddFlow)typeof(DlgGrafik).GetField("mFlow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphic);
            List<Node> boxes = flow.Nodes.Cast<Node>().ToList();
            var view = new RectangleF(-flow.AutoScrollPosition.X, -flow.AutoScrollPosition.Y, flow.ClientSize.Width + 1, flow.ClientSize.Height + 1);
            return new[] { boxes.Count.ToString() }.Concat(boxes.Where(b => !view.Contains(new RectangleF(b.Rect.X * flow.Zoom.X, b.Rect.Y * flow.Zoom.Y, b.Rect.Width * flow.Zoom.X, b.Rect.Height * flow.Zoom.Y))).Select(b => b.Text)).ToArray();
        }
    }
}
