/*
 * Tests the enum wrappers. A wrapper holds an enum value, offers one display name per enum member,
 * and converts a display name set as Text back to its value. It also fills an EnumComboBox and is
 * checked by a validation rule that reports the wrapper's default value.
 */
using System;
using System.Linq;
using com.mivenia.Family.Enumerations;
using com.mivenia.family.enumerations;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.validation;
using Xunit;

namespace com.mivenia.tests.gui
{
    [Collection("gui")]
    public class EnumTests
    {
        private class Person
        {
            /// <summary>
            /// While the value is still the wrapper's default, KnownGender makes ObjectValidation
            /// report this property.
            /// </summary>
            [KnownGender]
            public GeschlechtType Geschlecht { get; set; } = new GeschlechtType();
        }

        public EnumTests()
        {
            GuiTestEnvironment.Ensure();
        }

        [Fact]
        public void WrapperShowsOneDisplayNamePerValueAndReadsThemBack()
        {
            var wrapper = new DateiablageType();
            Assert.Equal(DateiablageType.Dateiablage.DateiablageNurAnzeigen, wrapper.Value);
            Assert.Equal(Enum.GetNames(typeof(DateiablageType.Dateiablage)).Length, wrapper.DisplayNames.Length);

            // Setting Text to a display name selects the matching enum value, so display names
            // convert both ways.
            wrapper.Text = wrapper.EnumString2DisplayName(nameof(DateiablageType.Dateiablage.DateiablageOrdner));

            Assert.Equal(DateiablageType.Dateiablage.DateiablageOrdner, wrapper.Value);
        }

        [Fact]
        public void EnumComboBoxListsTheValuesAndSelectsTheBoundOne()
        {
            using (var combo = new EnumComboBox())
            {
                // Assigning a wrapper fills the items with the type's display names and selects
                // the wrapper's value. Reading it back returns a GeschlechtType.
                combo.SelectedEnumWrapperValue = new GeschlechtType { Value = GeschlechtType.Geschlecht.GeschlechtWeiblich };

                Assert.Equal(new GeschlechtType().DisplayNames, combo.Items.Cast<string>());
                var selected = (GeschlechtType)combo.SelectedEnumWrapperValue;
                Assert.Equal(GeschlechtType.Geschlecht.GeschlechtWeiblich, selected.Value);
            }
        }

        [Fact]
        public void UnknownGenderIsReportedUntilOneIsChosen()
        {
            var person = new Person();
            // A fresh person still has the default gender, which yields exactly one result, from
            // KnownGenderRule.
            Assert.Equal(KnownGenderRule.KnownGenderValidationRuleName, ObjectValidation.Validate(person).Single().ValidationRuleName);

            person.Geschlecht.Value = GeschlechtType.Geschlecht.GeschlechtMaennlich;

            Assert.Empty(ObjectValidation.Validate(person));
        }
    }
}
