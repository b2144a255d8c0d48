using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.businessobjects.status;
using com.mivenia.family.dto;
using com.mivenia.family.interfaces;
using com.mivenia.family.ressource;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using Xunit;

namespace com.mivenia.tests.businessobjects
{
    /// <summary>
    /// The services the business objects take from Application.Instanz, registered as the program's
    /// application does: resources, then the status facility and the rules engine, then Person.
    /// </summary>
    public class Familienanwendung : Application
    {
        public static void Starten()
        {
            if (!InstanzAssigned) Instanz = new Familienanwendung();
            if (!Instanz.HasRootService<IResourceManager>())
                Instanz.RegisterRootService<IResourceManager>(new ResourceManager());
            if (!Instanz.HasRootService<IBusinessobjectStatusFacility<IPerson>>())
                Instanz.RegisterRootService<IBusinessobjectStatusFacility<IPerson>>(new BusinessobjectStatusFacility<IPerson>());
            if (!Instanz.HasRootService<IRulesEngine<IPerson>>())
                Instanz.RegisterRootService<IRulesEngine<IPerson>>(new RulesEngine<IPerson>());
            Person.TestImportContext = "TestImportContext";
            Person.ForceInitialize();
        }

        /// <summary>A member of the Berger family, born in the given year (or on the date), with its parents.</summary>
        public static Person Familienmitglied(string vorname, Gender geschlecht, string geburt, params Person[] eltern)
        {
            var person = new Person(vorname, "Berger", geschlecht);
            person.AddPersonEvent(new GeneralEvent(EventType.Birth, new EventTime(geburt), null));
            foreach (var elternteil in eltern)
            {
                person.AddRelative(elternteil, Eltern.Objekt);
            }
            return person;
        }

        /// <summary>Starten, and the program's settings, which the family's services and dialogs read.</summary>
        public static void StartenMitEinstellungen()
        {
            Starten();
            if (!Instanz.HasRootService<ISettings>())
                Instanz.RegisterRootService<ISettings>(new SettingsDto());
        }
    }

    [CollectionDefinition("Familie", DisableParallelization = true)]
    public class FamilieCollection
    {
    }
}
