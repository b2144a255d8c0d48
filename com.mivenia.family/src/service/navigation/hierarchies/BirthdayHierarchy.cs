/*
 * Groups registered persons in the Birthdays section of the person navigation and turns a birth
 * date into one or two node-info levels, depending on the current grouping option. Register,
 * Deregister and Clear keep a list of persons without duplicates. GetNodeInfos yields a Year info,
 * a Month info, or a Month info followed by a Day info. HierarchyOptionItems offers one localized
 * item per option, each bound to SelectOperation. When a different option is chosen,
 * SelectOperation stores it, removes the Birthdays section and hands every registered person back
 * to PersonNavigation.AddPerson.
 */
#region Usings

  using System;
  using System.Collections.Generic;

  using com.mivenia.family.businessobjects.person.interfaces;
  using com.mivenia.family.service.navigation.infos;
  using com.mivenia.framework.common.services.interfaces;


#endregion

namespace com.mivenia.family.service.navigation.hierarchies {

	internal class BirthdayHierarchy : IHierarchy {

    #region SharedConstructor

      /// <summary>
      /// Runs once per type and fills the shared field that the static LocalizeOption reads; each
      /// instance also gets its own resource manager through the constructor.
      /// </summary>
      static BirthdayHierarchy() {
        resources = mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
      }

    #endregion

    #region SharedProperties

      protected static IResourceManager resources;

    #endregion

    #region Enums

      /// <summary>
      /// Values are implicit 0, 1 and 2, and Enum.GetValues returns them sorted by value, so
      /// declaration order is the order of the offered items.
      /// </summary>
      private enum HierarchyOption {

        /// <summary>
        /// Year
        /// </summary>
        Year,

        /// <summary>
        /// Year, Month
        /// </summary>
        Month,

        /// <summary>
        /// Year, Month, Day
        /// </summary>
        MonthDay

      }

    #endregion


    #region PrivateClassVariables

      private readonly PersonNavigation personNavigation;
      private readonly List<IPerson> persons = new List<IPerson>();
      private readonly IResourceManager resourceManager;
      /// <summary>
      /// Starts as MonthDay and is changed only by SelectOperation.
      /// </summary>
      private HierarchyOption option = HierarchyOption.MonthDay;

    #endregion


    #region Constructor

      /// <summary>Initialisiert eine neue Instanz der <see cref="BirthdayHierarchy"/>-Klasse</summary>
      /// <param name="personNavigation"></param>
      /// <param name="resources"></param>
      public BirthdayHierarchy(PersonNavigation personNavigation, IResourceManager resources) {
        this.personNavigation = personNavigation;
        this.resourceManager = resources;
      }

    #endregion


    #region IHierarchy

      public void Register(IPerson person) {
        // The check keeps one entry per person as judged by the list's equality, so registering a
        // person twice has no further effect.
        if (!persons.Contains(person)) {
          persons.Add(person);
        }
      }

      public void Deregister(IPerson person) {
        // An unknown person leaves the list unchanged.
        persons.Remove(person);
      }

      public void Clear() {
        persons.Clear();
      }

    #endregion

    #region Interface

      /// <summary>
      /// Liefert die Knoteninformationen der Hierarchie für das übergebene Geburtsdatum.
      /// </summary>
      /// <param name="birthday">Geburtsdatum</param>
      /// <returns>Die Elemente der Hierarchielevel</returns>
      public IEnumerable<INodeInfo> GetNodeInfos(DateTime birthday) {

        // The iterator runs lazily, so option is read when enumeration starts, not when
        // GetNodeInfos is called.
        switch (option) {
        case HierarchyOption.Year:
          yield return new YearNodeInfo(birthday);
          break;
        case HierarchyOption.Month:
          yield return new MonthNodeInfo(birthday, resourceManager);
          break;
        // For a birth date of 14 March this yields the month info first and then the day info,
        // giving a two-level path.
        case HierarchyOption.MonthDay:
          yield return new MonthNodeInfo(birthday, resourceManager);
          yield return new DayNodeInfo(birthday);
          break;
        default:
          throw new ArgumentOutOfRangeException();
        }

      }

    #endregion

    #region IInformationHierarchy

			/// <summary>
			/// Die angebotenen sortierten Optionen innerhalb der Hierarchie.
			/// </summary>
			/// <returns>HierarchyOptionItems</returns>
			public HierarchyOptionItem[] HierarchyOptionItems() {
				List<HierarchyOptionItem> options = new List<HierarchyOptionItem>();
				foreach (HierarchyOption hierarchyOption in Enum.GetValues(typeof(HierarchyOption))) {
					// Only the item equal to the current option is flagged; each item carries its
					// enum value, which comes back as the argument of SelectOperation.
					HierarchyOptionItem item = new HierarchyOptionItem(LocalizeOption(hierarchyOption), hierarchyOption == option, hierarchyOption, SelectOperation);
					options.Add(item);
				}
				return options.ToArray();
			}

      /// <summary>
      /// Wählt eine Hierarchieoption aus
      /// </summary>
      /// <param name="option"></param>
			private void SelectOperation(Object option) {
				// Both contexts are disposed on every exit, including the early return: the inner
				// layout suspension ends first, then the KeepSelection context.
				using (this.personNavigation.KeepSelection()) {
          using (this.personNavigation.SuspendLayout()) {
            HierarchyOption hierarchyOption = (HierarchyOption)option;

            // Choosing the option that is already active changes nothing.
            if (hierarchyOption == this.option || this.personNavigation == null) {
              return;
            }

            // The new option is stored before persons are re-added, so GetNodeInfos calls made
            // during AddPerson see it.
            this.option = hierarchyOption;
            // The section is removed before re-adding, so every registered person is added again
            // after the option has changed.
            this.personNavigation.RemoveSection(PersonTreeSection.Birthdays);

            foreach (IPerson person in persons) {
              personNavigation.AddPerson(person);
            }

          }
        }
			}

      /// <summary>
      /// Konvertierung einer Option in ihren lokalisierten Text
      /// </summary>
      /// <param name="option">Option</param>
      /// <returns></returns>
			static private String LocalizeOption(HierarchyOption option) {

				// Maps each option to its resource label key; an undefined value throws
				// ArgumentOutOfRangeException.
				switch (option) {
				  case HierarchyOption.Year:
					  return resources.GetLabel("gruppierung.nachJahr");
				  case HierarchyOption.Month:
					  return resources.GetLabel("gruppierung.nachMonat");
				  case HierarchyOption.MonthDay:
					  return resources.GetLabel("gruppierung.nachMonatTag");
				  default:
					  throw new ArgumentOutOfRangeException("option");
				}
			}

		#endregion

	}
}
