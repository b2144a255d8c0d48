/*
 * Builds an IContact from a contact type and its display text. The three phone-like types share
 * PhoneNumber with the type passed on, e-mail and website get their own classes, and any other
 * type throws.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.addresses
{
	public static class Contact
	{
		public static IContact Create(TypeOfContact type, string display)
		{
			switch (type)
			{
				case TypeOfContact.LandlinePhone:
				case TypeOfContact.MobilePhone:
				case TypeOfContact.Telefax:
					return new PhoneNumber(display, type, false);
				case TypeOfContact.Email:
					return new EmailAddress(display, false);
				case TypeOfContact.Website:
					return new Website(display, false);
				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}
	}
}
