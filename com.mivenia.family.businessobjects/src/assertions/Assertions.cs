/*
 * Holds the localized names of the person assertions and builds the list of assertion objects that
 * check a person. The names are read from the resource manager once in the static constructor and
 * again on every language change. Each concrete assertion passes one of these fields to its base
 * constructor, so its Name is the label that was current when it was created. PersonAssertions
 * builds new instances on each call, and ByName searches such a new list.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.assertions.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions
{
	public static class Assertions
	{
		#region assertion-names

		/// <summary>
		/// Public and writable, and overwritten by LanguageChanged, so reading one of these names
		/// yields the label of the language that is current at that moment.
		/// </summary>
		public static string BackLinks;
		public static string DeathBeforeBirth;
		public static string ChristeningBeforeBirth;
		public static string MaxReasonableAge;
		public static string NoFutureEventTime;
		public static string PartnershipBeforeBirth;
		public static string PartnershipAfterDeath;
		public static string PartnershipTooYoung;
		public static string BirthOfChildBeforeBirth;
		public static string BirthOfChildAfterDeath;
		public static string MarriageBeforeBirth;
		public static string MarriageAfterDeath;
		public static string MarriageTooYoung;
		public static string JobStartLaterThanDeath;
		public static string JobStartEarlierThanBirth;
		public static string EducationEarlierThanBirth;
		public static string EducationLaterThanDeath;
		public static string JustOneActivePartner;

		#endregion assertion-names

		/// <summary>
		/// As a static field initializer this runs before the static constructor body, so the
		/// resource manager is already set when LanguageChanged first reads labels from it.
		/// </summary>
		private static readonly IResourceManager ResourceManager = Application.Instanz.GetRootService<IResourceManager>();

		static Assertions()
		{
			// The fields are filled once before subscribing, so they hold labels even if the
			// language never changes; the event then keeps them up to date.
			LanguageChanged();
			ResourceManager.LanguageChangedEvent += LanguageChanged;
		}

		/// <summary>
		/// Each field is set to the label for its resource key; assertion instances created earlier
		/// keep the name they were given when they were constructed.
		/// </summary>
		private static void LanguageChanged()
		{
			BackLinks = ResourceManager.GetLabel("fehlende_rueckbeziehung");
			DeathBeforeBirth = ResourceManager.GetLabel("tod_vor_der_geburt_definiert");
			ChristeningBeforeBirth = ResourceManager.GetLabel("taufe_vor_der_geburt_definiert");
			MaxReasonableAge = ResourceManager.GetLabel("alter_erheblich_groesser_als_lebenserwartung");
			NoFutureEventTime = ResourceManager.GetLabel("ereignis_in_der_zukunft_definiert");
			PartnershipBeforeBirth = ResourceManager.GetLabel("start_der_partnerschaft_vor_der_geburt");
			PartnershipAfterDeath = ResourceManager.GetLabel("start_der_partnerschaft_nach_dem_tod");
			PartnershipTooYoung = ResourceManager.GetLabel("bei_start_der_partnerschaft_zu_jung");
			BirthOfChildBeforeBirth = ResourceManager.GetLabel("geburt_eines_kindes_vor_der_eigenen_geburt");
			BirthOfChildAfterDeath = ResourceManager.GetLabel("geburt_eines_kindes_nach_dem_eigenen_tod");
			MarriageBeforeBirth = ResourceManager.GetLabel("heirat_vor_der_geburt");
			MarriageAfterDeath = ResourceManager.GetLabel("heirat_nach_dem_tod");
			MarriageTooYoung = ResourceManager.GetLabel("bei_heirat_zu_jung");
			JobStartLaterThanDeath = ResourceManager.GetLabel("berufseintritt_nach_dem_tod");
			JobStartEarlierThanBirth = ResourceManager.GetLabel("berufseintritt_vor_der_geburt");
			EducationEarlierThanBirth = ResourceManager.GetLabel("ausbildungbeginn_vor_der_geburt");
			EducationLaterThanDeath = ResourceManager.GetLabel("ausbildungsbeginn_nach_dem_tod");
			JustOneActivePartner = ResourceManager.GetLabel("mehr_als_ein_aktiver_partner_definiert");
		}

		/// <summary>
		/// Liste aller Assertions für Personen
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<IAssertion<IPerson>> PersonAssertions()
		{
			// Creates 18 new objects on every call. This matters because BackLinks and the date
			// comparisons keep per-instance state between HasToAssert and MessageFormat, and
			// separate lists do not share that state.
			var result = new Assertion<IPerson>[]
			{
				new BackLinks(),
				new DeathBeforeBirth(),
				new ChristeningBeforeBirth(),
				new MaximumReasonableAge(),
				new EventDateInFuture(),
				new PartnershipBeforeBirth(),
				new PartnershipAfterDeath(),
				new PartnershipTooYoung(),
				new BirthOfChildBeforeBirth(),
				new BirthOfChildAfterDeath(),
				new MarriageBeforeBirth(),
				new MarriageAfterDeath(),
				new MarriageTooYoung(),
				new JobStartNotLaterThanDeath() ,
				new JobStartNotEarlierThanBirth() ,
				new EducationNotEarlierThanBirth() ,
				new EducationNotLaterThanDeath(),
				new JustOneActivePartner()
			};
			return result;
		}

		public static IAssertion<IPerson> ByName(string name)
		{
			// Compares names with exact, case-sensitive string equality against newly built
			// instances, so the match uses the current language's labels; when no name matches,
			// FirstOrDefault returns null.
			return PersonAssertions().FirstOrDefault(a => a.Name == name);
		}
	}
}
