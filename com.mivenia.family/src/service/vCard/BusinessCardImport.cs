/*
 * Reads every vCard in a file and merges each one into a person found by given name and surname,
 * creating the person when none matches. Each card passes through ImportCard, which copies
 * non-empty name parts, a birth event, notes, occupation, photos, addresses and contact data, then
 * selects the person through the person service. Photos go through temporary JPEG files registered
 * with the person service's picture service, and addresses are first stored through the location
 * service and then linked to the person. Any exception while reading or importing stops the
 * remaining cards of the file.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.vCards;

namespace com.mivenia.family.service.vCard
{
  /// <summary>
  /// Import vCard to person.
  /// </summary>
  public class BusinessCardImport
  {
    // --- Constructors ---

    public BusinessCardImport(IPersonService personService, ILocationService locationService)
    {
      _personService = personService;
      _locationService = locationService;
    }

    /// <summary>
    /// Import a vCard file.
    /// </summary>
    /// <param name="fileName"></param>
    public void Import(string fileName)
    {
      using (LogManager.GetTracer(Log))
      {
        if (!System.IO.File.Exists(fileName))
        {
          Log.Error("File does not exist: " + fileName);
          return;
        }

        // One try around the whole loop: an exception from any card, including GenderOfCard's,
        // ends the import of the file, while persons already merged from earlier cards keep their
        // changes.
        try
        {
          // loop over all vCards in a file.
          foreach (var card in BusinessCard.ReadCards(fileName))
            // transfer data of a vCard to a person
            ImportCard(card);
        }

        catch (Exception ex)
        {
          Log.Error("File '" + fileName + "' do not exist.\nException: " + ex.Message);
          return;
        }
      }
    }

    // --- Private interface ---

    private void ImportCard(BusinessCard card)
    {
      using (LogManager.GetTracer(Log))
      {
        // Given name and surname together are the lookup key for GetPerson, so a card lacking
        // either is skipped.
        if (string.IsNullOrEmpty(card.Rufname) || string.IsNullOrEmpty(card.Nachname))
        {
          Log.Info("No name available.");
          return;
        }

        // --- Get or create person
        IPerson person = _personService.GetPerson(card.Rufname, card.Nachname);
        // The card's gender is only used when a person is created; an existing person keeps their
        // gender.
        if (person == null)
        {
          person = _personService.CreatePerson(card.Rufname, card.Nachname, GenderOfCard(card));
          Log.Info("Person created for " + card.Display);
        }
        else
          Log.Info("Existing person '" + person.Name + "' found for " + card.Display);

        // Other names
        if (!string.IsNullOrEmpty(card.Spitzname))
        {
          // Non-empty card values overwrite the person's current values; empty ones leave them
          // unchanged.
          person.Spitzname = card.Spitzname;
          Log.Info("Nickname set to: " + person.Spitzname);
        }
        else
          Log.Info("No nickname available.");

        if (!string.IsNullOrEmpty(card.NamensVorsatz))
        {
          person.NamensVorsatz = card.NamensVorsatz;
          Log.Info("Namensvorsatz set to: " + person.NamensVorsatz);
        }
        else
          Log.Info("No Namensvorsatz available.");

        if (!string.IsNullOrEmpty(card.NamensZusatz))
        {
          person.NamensZusatz = card.NamensZusatz;
          Log.Info("Namenszusatz set to: " + person.NamensZusatz);
        }
        else
          Log.Info("No Namenszusatz available.");

        // --- Dates
        if (card.Birtdate.HasValue && !person.EventsOfType(EventType.Birth).Any())
        {
          // Added only when the card has a birth date and the person has no birth event yet, so
          // importing the same card twice does not create a second birth event.
          _personService.AddPersonEvent(person, new GeneralEvent(EventType.Birth, new EventTime(card.Birtdate), null, null));
          Log.Info("Ereignis = " + card.Birtdate);
        }
        else
          Log.Info("An event already exist. No createion.");

        // --- Notes
        ImportNotes(card, person);

        // Beruf
        if (!string.IsNullOrEmpty(card.Occupaton))
        {
          // Overwrites the first occupation slot only.
          person.OccupationOne = card.Occupaton;
          Log.Info("Beruf = " + card.Occupaton);
        }
        else
          Log.Info("No occupation available.");

        // --- Foto
        ImportPhotos(card, person);

        ImportAddresses(card, person);

        // Kontaktdaten
        ImportContactData(card, person);

        // Runs after all data has been transferred, so the selected person already carries the
        // imported values.
        _personService.OnPersonSelected(person);
      }
    }

    /// <summary>
    /// Determine the gender of a person from a business card.
    /// </summary>
    /// <param name="card"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    private static Gender GenderOfCard(BusinessCard card)
    {
      // Maps the card's gender codes to Gender; for unk the given name decides, and an unknown
      // name falls back to Male, so a card marked unk with a first name the name machine cannot
      // classify yields a male person.
      switch (card.Geschlecht)
      {
        case vCards.types.VCardGender.da:
          return Gender.Female;

        case vCards.types.VCardGender.hr:
          return Gender.Male;

        case vCards.types.VCardGender.unk:
        {
          switch (businessobjects.person.NameMachine.Instance.QueryGender(card.Rufname))
          {
            case businessobjects.person.NameMachine.Gender.Unknown:
            case businessobjects.person.NameMachine.Gender.Male:
            case businessobjects.person.NameMachine.Gender.MostlyMale:
              return Gender.Male;

            case businessobjects.person.NameMachine.Gender.Female:
            case businessobjects.person.NameMachine.Gender.MostlyFemale:
              return Gender.Female;
          }

          // Reached only when QueryGender returns a value not listed above; control then falls
          // through to the exception.
          break;
        }
      }

      // Also hit for any card gender other than da, hr or unk; the exception surfaces in Import's
      // catch and aborts the file.
      throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Import person notes of vCard.
    /// </summary>
    /// <param name="card"></param>
    /// <param name="person"></param>
    /// <exception cref="ArgumentNullException"></exception>
    private static void ImportNotes([NotNull] BusinessCard card, [NotNull] IPersonData person)
    {
      if (person == null)
        throw new ArgumentNullException(nameof(person));

      foreach (var note in card.Notes)
      {
        Log.Info("Note = " + note.Text);
        // Notes are appended without checking for notes already on the person.
        person.AddNote(note.Text);
      }
    }

    private void ImportPhotos(BusinessCard card, IImageProvider person)
    {
      // With no photos on the card, the person's photo lists stay untouched; otherwise they are
      // replaced, not extended.
      if (card.CountPhotos > 0)
      {
        var photoLocators = new System.Collections.Generic.List<string>();
        var photoDescriptions = new System.Collections.Generic.List<string>();
        foreach (var photo in card.Photos)
        {
          Log.Info("Img found");

          // GetTempFileName creates an empty file that the Save below overwrites with the photo as
          // JPEG.
          var vCardPicOrgFile = System.IO.Path.GetTempFileName();
          photo.Save(vCardPicOrgFile, System.Drawing.Imaging.ImageFormat.Jpeg);

          photoLocators.Add(_personService.PictureService.RegisterOrigin(new PictureOrigin { FileName = vCardPicOrgFile }, false));

          // An empty description per photo keeps both arrays the same length, index by index.
          photoDescriptions.Add("");
        }

        person.PhotoPathes = photoLocators.ToArray();
        person.PhotoDescriptions = photoDescriptions.ToArray();
      }
    }

    private void ImportAddresses(BusinessCard card, IPerson person)
    {
       foreach (var cardAdr in card.Addresses)
       {
         // A new location is built for every card address; duplicates are only caught later by
         // comparing ids.
         var newLocation = Location.FromUser(string.Empty);
         Log.Info("Create new location.");

         newLocation.StreetHnr = cardAdr.Street;
         Log.Info("Street = " + newLocation.StreetHnr);

         newLocation.PostCode = cardAdr.PostalCode;
         Log.Info("PostCode = " + newLocation.PostCode);

         newLocation.City = cardAdr.City;
         Log.Info("City = " + newLocation.City);

         newLocation.Country = cardAdr.Country;
         Log.Info("Country = " + newLocation.Country);

         // The location returned by AddLocation is used from here on because its Id is the one the
         // person links to.
         newLocation = _locationService.AddLocation(newLocation); // Update with correct ID.

         // Equivalent to any existing address location having the same id; a match only occurs
         // when AddLocation yields an Id already linked to this person.
         if (!person.AddressLocations.All(al => al.LocationId != newLocation.Id))
         {
            Log.Info("Address already present.");
         }
         else
         {
            Log.Info("Address added.");
            // The link is recorded on the person and, on the next step, through the location
            // service, so both sides know about it.
            person.AddAddressLocation(newLocation.Id, string.Empty);

            _locationService.AddAddressToPerson(newLocation, person);
         }

       }
    }

    private static void ImportContactData(BusinessCard card, IPerson person)
    {
      foreach (var cardPhone in card.Phones)
      {
        // Numbers already on the person, compared by full number, are skipped.
        if (!person.HasPhone(cardPhone.FullNumber))
        {
          // Checked in this order, so a number flagged both cellular and fax becomes a mobile
          // phone; anything neither mobile, car nor fax is stored as landline.
          if (cardPhone.IsCellular || cardPhone.IsCar)
          {
            person.ContactData.Add(new businessobjects.person.addresses.PhoneNumber(cardPhone.FullNumber, TypeOfContact.MobilePhone, true));
            Log.Info("Phone cell = " + cardPhone.FullNumber);
          }
          else if (cardPhone.IsFax)
          {
            person.ContactData.Add(new businessobjects.person.addresses.PhoneNumber(cardPhone.FullNumber, TypeOfContact.Telefax, true));
            Log.Info("Phone fax = " + cardPhone.FullNumber);
          }
          else
          {
            person.ContactData.Add(new businessobjects.person.addresses.PhoneNumber(cardPhone.FullNumber, TypeOfContact.LandlinePhone, true));
            Log.Info("Phone home = " + cardPhone.FullNumber);
          }
        }
      }

      foreach (var cardMail in card.Emails)
      {
        // Email addresses the person already has are skipped.
        if (!person.HasEmail(cardMail.Address))
        {
          person.ContactData.Add(new businessobjects.person.addresses.EmailAddress(cardMail.Address, true));
          Log.Info("Email = " + cardMail.Address);
        }
      }
    }

    // --- Fields ---
    private readonly IPersonService _personService;
    private readonly ILocationService _locationService;
    private static readonly ILog Log = LogManager.GetLogger(typeof(BusinessCardImport));
  }
}
