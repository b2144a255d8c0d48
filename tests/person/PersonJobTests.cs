using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dto;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.vCard;
using com.mivenia.family.interfaces;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using com.mivenia.tests.businessobjects;
using Xunit;
using Xunit.Abstractions;
using Application = System.Windows.Forms.Application;

namespace com.mivenia.tests.person
{
    [Collection("Programm")]
    public class PersonJobTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "personjob-" + Guid.NewGuid().ToString("N"));
        private readonly ITestOutputHelper output;

        public PersonJobTests(ITestOutputHelper output)
        {
            this.output = output;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static object Field(object o, string name)
        {
            for (Type type = o.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Answers the next file dialog the program opens with the file, as a user types the name and clicks the button.</summary>
        private static void AnswerFileDialog(string fileName)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    var fileDialog = form.Visible ? form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as FileDialog : null;
                    if (fileDialog != null)
                    {
                        timer.Stop();
                        ((ComboBox)Field(fileDialog, "fileNameComboBox")).Text = fileName;
                        form.BeginInvoke((MethodInvoker)((Button)Field(fileDialog, "openSaveButton")).PerformClick);
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static void ClickLink(LinkLabel link)
        {
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        [Fact]
        public void VCardExportOfTheShownPersonIsReadBackByTheImport()
        {
            string card = Path.Combine(folder, "karl.vcf");
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                program.OnProgram((main, fileName) =>
                {
                    var persons = main.GetService<IPersonService>();
                    var locations = main.GetService<ILocationService>();
                    IPerson karl = persons.CurrentPerson;
                    new PersonDto(karl).Geburt = new DateInformation(new DateTime(1890, 3, 12)).AsInformation;
                    karl.Spitzname = "Charly";
                    karl.OccupationOne = "Schmied";
                    karl.Note = "Hat die Schmiede übernommen";
                    var address = Location.FromUser(string.Empty);
                    address.StreetHnr = "Hauptstraße 1";
                    address.PostCode = "1010";
                    address.City = "Wien";
                    address.Country = "Österreich";
                    address = locations.AddLocation(address);
                    karl.AddAddressLocation(address.Id, string.Empty);
                    locations.AddAddressToPerson(address, karl);
                    karl.ContactData.Add(new PhoneNumber("+43 660 1234567", TypeOfContact.MobilePhone, true));
                    karl.ContactData.Add(new PhoneNumber("+43 1 7654321", TypeOfContact.LandlinePhone, true));
                    karl.ContactData.Add(new EmailAddress("karl.huber@example.org", true));
                    string portrait = Path.Combine(Path.GetDirectoryName(fileName), "karl.png");
                    new System.Drawing.Bitmap(8, 8).Save(portrait, System.Drawing.Imaging.ImageFormat.Png);
                    karl.PhotoPathes = new[] { persons.PictureService.RegisterOrigin(new PictureOrigin { FileName = portrait }, false) };

                    var dialog = DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
                    AnswerFileDialog(fileName);
                    ClickLink((LinkLabel)Field(dialog, "_linkVCardExport"));
                    return true;
                }, card);
                foreach (var error in program.Errors()) output.WriteLine(error);
                Assert.True(program.Close());
            });
            output.WriteLine(File.ReadAllText(card));

            Familienanwendung.Starten();
            if (!com.mivenia.framework.common.Application.Instanz.HasRootService<ISettings>())
                com.mivenia.framework.common.Application.Instanz.RegisterRootService<ISettings>(new SettingsDto());
            var resources = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
            var personNavigation = new PersonNavigation(new PersonTreeView(new TreeView()), resources);
            var service = new PersonService(personNavigation);
            var locationService = new LocationService(new LocationNavigation(new LocationTreeView(new TreeView()), resources), personNavigation);
            service.Configure(locationService);
            locationService.Configure(service);
            personNavigation.PersonService = service;
            new BusinessCardImport(service, locationService).Import(card);

            var read = service.GetPerson("Karl", "Huber");
            Assert.Equal(Gender.Male, read.Geschlecht);
            Assert.Equal(new DateTime(1890, 3, 12), new PersonDto(read).Geburtstag);
            Assert.Equal(new[] { "Charly", "Schmied", "Hat die Schmiede übernommen" }, new[] { read.Spitzname, read.OccupationOne, read.Note });
            var location = locationService.GetLocation(read.AddressLocations.Single().LocationId);
            Assert.Equal(new[] { "Hauptstraße 1", "1010", "Wien", "Österreich" }, new[] { location.StreetHnr, location.PostCode, location.City, location.Country });
            Assert.Single(read.PhotoPathes);
            Assert.Equal(new[] { "MobilePhone:+43 660 1234567", "LandlinePhone:+43 1 7654321", "Email:karl.huber@example.org" }, read.ContactData.Select(c => c.Type + ":" + c.Display));
        }
    }
}
