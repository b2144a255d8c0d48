/*
 * Data side of a person: name parts, gender, life state, age texts, parent and relative lists,
 * events, occupations, education, notes and a GEDCOM id, as a serializable, nullable image
 * provider. IPerson extends it with operations, so apart from AddNote it declares properties only.
 */
using System;
using System.Collections.Generic;

using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.common;
using com.mivenia.framework.common.serializing;


namespace com.mivenia.family.businessobjects.person.interfaces
{
    public interface IPersonData : IImageProvider, INullable, ISerializable
    {

       String NamensVorsatz { get; set; }

       /// <summary>
       /// Rufname can be set, while ExpliziterRufname and WeitereVornamen are read-only.
       /// </summary>
       String Rufname { get; set; }

       string ExpliziterRufname { get; }

       string WeitereVornamen { get; }

       String Spitzname { get; set; }

       String Nachname { get; set; }

       String Vornamen { get; set; }

       String NamensZusatz { get; set; }

       String Name { get; }

        String Geburtsname { get; set; }

        List<String> ListeVornamen { get; }

        Gender Geschlecht { get; set; }

        /// <summary>
        /// Lebt is bool?, so null is a third state beside true and false, while IstVerstorben is a
        /// plain bool.
        /// </summary>
        bool? Lebt { get; set; }

        bool IstVerstorben { get; set; }

        /// <summary>
        /// Age is int?, so null is a valid result that callers must handle; GrundUnbekanntesAlter
        /// is a separate string.
        /// </summary>
        int? Age { get; }

        string KinderAngabe { get; }

        string GeschwisterAngabe { get; }

        String LebensDaten { get; }

        String Altersangabe { get; }

        String GrundUnbekanntesAlter { get; }

        /// <summary>
        /// Each biological parent comes as an IPerson plus a separate description string.
        /// </summary>
        IPerson BiologicalMother { get; }

        string BiologicalMotherDescription { get; }

        IPerson BiologicalFather { get; }

        string BiologicalFatherDescription { get; }

        List<Relationship> Eltern { get; }

        List<Relationship> Muetter { get; }

        List<Relationship> Vaeter { get; }

        IEnumerable<Relationship> Relationships { get; }

        List<Relationship> DirekteVerwandte { get; }

        List<Relationship> NaheVerwandte { get; }

        List<Relationship> Vorfahren { get; }

        List<Relationship> VorfahrenVaeterlicherseits { get; }

        List<Relationship> VorfahrenMuetterlicherseits { get; }

        /// <summary>
        /// Partner is the only relative list typed as PartnerRelationship instead of Relationship,
        /// and Freunde holds IPerson directly.
        /// </summary>
        List<PartnerRelationship> Partner { get; }

        List<Relationship> AllSiblings { get; }

        List<Relationship> Kinder { get; }

        List<Relationship> Nachkommen { get; }

        List<IPerson> Freunde { get; }

        /// <summary>
        /// PersonEvents yields concrete PersonEvent objects, while Birth and Death come as
        /// IPersonEvent.
        /// </summary>
        IEnumerable<PersonEvent> PersonEvents { get; }

        String OccupationOne { get; set; }

        String OccupationTwo { get; set; }

        IPersonEvent Birth { get; }

        IPersonEvent Death { get; }

        string GedcomId { get; set; }

        DateTime? LastChange { get; set; }

        String Note { get; set; }

        /// <summary>
        /// AddNote takes a note string apart from the Note setter.
        /// </summary>
        void AddNote(String note);

        String EducationDegree { get; set; }

        String EducationLocation { get; set; }

        String EducationDate { get; set; }
    }
}
