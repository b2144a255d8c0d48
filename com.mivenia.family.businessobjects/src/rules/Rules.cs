/*
 * Defines the names of the person rules and registers one instance of each person rule with an
 * engine. The strings are the keys the engine uses to store, find, enable and remove rules, so
 * callers can refer to a rule by these constants rather than by its type.
 */
namespace com.mivenia.family.businessobjects.rules
{
    using rules.person;
    using businessobjects.person.interfaces;
    using interfaces;

    public static class Rules
    {
        /// <summary>
        /// Each value must equal the name a rule passes to its base constructor to be found by it;
        /// MaximumAgeDeltaPartners, for example, matches the name given by MaximumAgeDeltaPartner,
        /// and a lookup with a name no rule carries returns null.
        /// </summary>
        public const string MinimumAgeMarriage = "Mindestalter zur Ehe";
        public const string MinimumAgeParentship = "Mindestalter Eltern";
        public const string MinimumAgePartnership = "Mindestalter Partnerschaft";
        public const string MaximumAgeFather = "Hoechstalter Vater";
        public const string MaximumAgeMother = "Hoechstalter Mutter";
        public const string MaximumAgePersonAlive = "Hoechstalter lebende Person";
        public const string MaximumAgeDeltaSiblings = "Altersdifferenz zwischen Geschwistern";
        public const string MaximumAgeDeltaPartners = "Altersdifferenz zwischen Partnern";
        public const string PersonWithoutRelations = "Person ohne Beziehungen";
        public const string MaximumNumberOfChildren = "Maximale Anzahl Kinder";
        public const string PersonWithoutImage = "Bild zur Person";
        public const string PersonWithoutGender = "Geschlecht zur Person unbekannt";
        public const string PersonWithoutBirthday = "Geburtsdatum zur Person";
        public const string PersonDeadWithoutDate = "Sterbedatum zur toten Person";
        public const string EventDateInFuture = "Datumsangabe zur Person in Zukunft";
        public const string EventWithoutDate = "Ereignis ohne Datum";

        /// <summary>
        /// Registers sixteen rules. Add keeps the first rule under a name and returns false for a
        /// repeat, so calling this twice on the same engine leaves the first instances in place.
        /// Each Add also reads ValidationDescr, so every rule's localized description is resolved
        /// here.
        /// </summary>
        public static void CollectPersonRules(IRulesEngine<IPerson> engine)
        {
            engine.Add(new MinimumAgeOfMarriage());
            engine.Add(new MinimumAgeOfPartnership());
            engine.Add(new MinimumAgeOfParenthood());

            engine.Add(new MinimumNumberOfRelations());
            engine.Add(new MaximumNumberOfChildren());
            engine.Add(new MaximumAgeOfFather());
            engine.Add(new MaximumAgeDeltaSiblings());
            engine.Add(new MaximumAgeDeltaPartner());
            engine.Add(new MaximumAgeOfMother());
            engine.Add(new MaximumAgeOfPerson());

            engine.Add(new WithoutPortrait());
            engine.Add(new WithoutBirthdayInformation());
            engine.Add(new MissingDateOfDeath());
            engine.Add(new WithoutGenderInformation());
            engine.Add(new NoFutureDates());
            engine.Add(new EachEventWithDateInformation());
        }
    }
}
