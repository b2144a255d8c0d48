/*
 * Describes a person as the person lists bind it. The wrapped IPerson sits alongside name, sex,
 * life data, relatives, events, addresses, contacts and notes. Grids refer to these properties by
 * name as their columns, so renaming a property breaks the columns bound to it. Several values
 * come in a settable text form and a read-only typed form.
 */
using System.Collections.Generic;
using System.Drawing;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;

namespace com.mivenia.family.dto.interfaces
{
  /// <summary>
  /// A person as the person lists bind it; the grids name these properties as their columns.
  /// </summary>
  public interface IPersonDto
  {
    /// <summary>
    /// This is the IPerson the DTO wraps. It can only be read.
    /// </summary>
    IPerson EncapsulatedPerson { get; }
    /// <summary>
    /// Sex appears twice: as GeschlechtEnum of type enumerations.GeschlechtType and as Geschlecht
    /// of type Gender. Both are settable.
    /// </summary>
    enumerations.GeschlechtType GeschlechtEnum { get; set; }
    string NamensVorsatz { get; set; }
    string Rufname { get; set; }
    string Vornamen { get; set; }
    string Spitzname { get; set; }
    Image Icon { get; }
    string Nachname { get; set; }
    string NamensZusatz { get; set; }
    /// <summary>
    /// Name, ExpliziterRufname and WeitereVornamen are read-only. Only the separate name parts can
    /// be set.
    /// </summary>
    string Name { get; }
    string ExpliziterRufname { get; }
    string WeitereVornamen { get; }
    string Geburtsname { get; set; }
    Gender Geschlecht { get; set; }
    /// <summary>
    /// Lebt is a nullable bool, so it can say "not known". IstVerstorben is a plain bool and has no
    /// such state.
    /// </summary>
    bool? Lebt { get; set; }
    bool IstVerstorben { get; set; }
    int? Alter { get; }
    string KinderAngabe { get; }
    string GeschwisterAngabe { get; }
    string PartnerAngabe { get; }
    string BestPartner { get; }
    string LebensDaten { get; }
    string Altersangabe { get; }
    string BiologicalMother { get; }
    string BiologicalFather { get; }
    /// <summary>
    /// The relatives come as lists of Relationship. Partner uses PartnerRelationship instead, and
    /// Freunde holds Person objects.
    /// </summary>
    List<Relationship> Eltern { get; }
    List<Relationship> Muetter { get; }
    List<Relationship> EigeneVaeter { get; }
    IEnumerable<Relationship> Verwandte { get; }
    List<Relationship> DirekteVerwandte { get; }
    List<Relationship> NaheVerwandte { get; }
    List<Relationship> Vorfahren { get; }
    List<Relationship> VorfahrenVaeterlicherseits { get; }
    List<Relationship> VorfahrenMuetterlicherseits { get; }
    List<PartnerRelationship> Partner { get; }
    List<Relationship> Geschwister { get; }
    List<Relationship> Kinder { get; }
    List<Relationship> Nachkommen { get; }
    List<Person> Freunde { get; }
    List<IPersonEventDto> PersonEvents { get; }
    List<IPersonAddressDto> Addresses { get; }
    string EducationDegree { get; set; }
    string EducationLocation { get; set; }
    string EducationDate { get; set; }
    string OccupationOne { get; set; }
    string OccupationTwo { get; set; }
    /// <summary>
    /// Geburt and Tod are settable text. Geburtstag, GeburtsJahr, Todestag and TodesJahr are
    /// read-only and can be null.
    /// </summary>
    string Geburt { get; set; }
    System.DateTime? Geburtstag { get; }
    int? GeburtsJahr { get; }
    string Tod { get; set; }
    System.DateTime? Todestag { get; }
    int? TodesJahr { get; }
    /// <summary>
    /// Id is a read-only Guid. GedcomId is a separate, settable string.
    /// </summary>
    System.Guid Id { get; }
    string GedcomId { get; set; }
    System.DateTime? LastChange { get; set; }
    string NotizenAlsString { get; set; }
    List<IContact> ContactData { get; }
    string Wohnort { get; }
    string AddressShort { get; }
  }
}
