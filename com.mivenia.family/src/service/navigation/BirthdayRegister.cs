/*
 * Stores one birthday per person in a dictionary; registering null removes the person's entry
 * instead of storing an empty value, so BirthdayOfPerson returns null both for persons never
 * registered and for persons whose birthday was cleared.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.family.service.navigation
{
    class BirthdayRegister
    {
        private readonly IDictionary<businessobjects.person.interfaces.IPerson, DateTime> birthdays =
            new Dictionary<businessobjects.person.interfaces.IPerson, DateTime>();

        public void Register(businessobjects.person.interfaces.IPerson person, DateTime? birthday)
        {
            if (birthday != null) birthdays[person] = (DateTime) birthday;
            else birthdays.Remove(person);
        }

        public DateTime? BirthdayOfPerson(businessobjects.person.interfaces.IPerson person)
        {
            return birthdays.TryGetValue(person, out var birthday) ? (DateTime?) birthday : null;
        }

        public void Clear()
        {
            birthdays.Clear();
        }
    }
}
