/*
 * Checks the attribute-based validation rules through ObjectValidation.Validate, which returns one
 * result per broken rule, either for a whole object or for a single named property. Eintrag
 * carries one attribute of each kind, and its defaults all pass, so each test breaks only the
 * properties it means to break. Liste exposes computed sequences to show that the list rules work
 * on lazily evaluated IEnumerable properties as well as on lists. A last test checks that the
 * error provider adds a Label property to a text box in the same container.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.Interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation;
using com.mivenia.framework.gui.validation.attributes;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.gui
{
    [Collection("gui")]
    public class ValidationRuleTests
    {
        /// <summary>
        /// Every default satisfies its attribute, so a fresh instance validates with no results at
        /// all.
        /// </summary>
        private class Eintrag
        {
            [Mandatory]
            public string Name { get; set; } = "Anna";

            /// <summary>
            /// With false the bounds themselves are outside the range: 10 is rejected, as the
            /// boundary test shows, and so is 11.
            /// </summary>
            [Range(1, 10, false)]
            public int Anzahl { get; set; } = 5;

            /// <summary>
            /// The bounds are inclusive here, and 0.1 below 0.5 fails, so the fractional bound is
            /// compared as 0.5 and not rounded down to 0.
            /// </summary>
            [Range(0.5, 2.5, true)]
            public decimal Faktor { get; set; } = 1m;

            [StringLength(3)]
            public string Kuerzel { get; set; } = "abc";

            /// <summary>
            /// The date string separates year, month and day with '#'. A year in the future is
            /// reported with warning severity.
            /// </summary>
            [NoFutureDate(Severity.Warning)]
            public string Geburt { get; set; } = "1950#5#1";

            [ListItemsUnique]
            public List<string> Vornamen { get; set; } = new List<string> { "Anna", "Maria" };
        }

        private class Liste
        {
            public List<string> Namen { get; set; } = new List<string>();

            [ListNotEmpty]
            public IEnumerable<string> Gefiltert => Namen.Where(n => n.Length > 0);

            [ListItemsUnique]
            public IEnumerable<string> Gross => Namen.Select(n => n.ToUpper());
        }

        public ValidationRuleTests()
        {
            GuiTestEnvironment.Ensure();
        }

        [Fact]
        public void ValidObjectReportsNothing()
        {
            Assert.Empty(ObjectValidation.Validate(new Eintrag()));
        }

        [Fact]
        public void EachBrokenRuleReportsWithItsSeverity()
        {
            var eintrag = new Eintrag
            {
                Name = "  ",
                Anzahl = 11,
                Kuerzel = "abcd",
                Geburt = "2999#1#1",
                Vornamen = new List<string> { "Anna", "Anna" }
            };

            IList<ValidationResult> results = ObjectValidation.Validate(eintrag);

            // The five failing rules are compared in sorted order, because the order Validate
            // returns them in is not part of the check; Faktor keeps its valid default.
            Assert.Equal(
                new[] { "ListItemsUniqueValidationRule", "MandatoryValidationRule", "NoFutureDateValidationRule", "RangeValidationRule", "StringLengthValidationRule" },
                results.Select(r => r.ValidationRuleName).OrderBy(n => n));
            Assert.Equal(Severity.Warning, results.Single(r => r.ValidationRuleName == "NoFutureDateValidationRule").Severity);
            // A name made only of blanks counts as missing, and the Mandatory rule's result
            // carries the mandatory flag.
            Assert.True(results.Single(r => r.ValidationRuleName == "MandatoryValidationRule").MandatoryValidation);
            Assert.Contains("abcd", results.Single(r => r.ValidationRuleName == "StringLengthValidationRule").Message);
        }

        [Fact]
        public void ListRulesCheckALazySequence()
        {
            var voll = new Liste { Namen = { "Anna", "anne" } };
            var leer = new Liste { Namen = { "", "" } };

            Assert.Empty(ObjectValidation.Validate(voll, nameof(Liste.Gefiltert)));
            Assert.Single(ObjectValidation.Validate(leer, nameof(Liste.Gefiltert)));
            Assert.Empty(ObjectValidation.Validate(voll, nameof(Liste.Gross)));
            Assert.Single(ObjectValidation.Validate(leer, nameof(Liste.Gross)));
        }

        [Fact]
        public void RangeWithoutBoundariesRejectsTheBoundAndLengthIgnoresTrailingBlanks()
        {
            var eintrag = new Eintrag { Anzahl = 10, Kuerzel = "abc  " };

            Assert.Single(ObjectValidation.Validate(eintrag, nameof(Eintrag.Anzahl)));
            // Trailing blanks are not counted, so "abc  " has length 3 and passes StringLength(3).
            Assert.Empty(ObjectValidation.Validate(eintrag, nameof(Eintrag.Kuerzel)));
        }

        [Fact]
        public void RangeOnADecimalKeepsAFractionalBound()
        {
            Assert.Single(ObjectValidation.Validate(new Eintrag { Faktor = 0.1m }, nameof(Eintrag.Faktor)));
        }

        [Fact]
        public void ErrorProviderOffersTheLabelPropertyToTheDesigner()
        {
            // An image service is registered at the root only when none is there, so running this
            // test again in the same process does not register a second one.
            if (!Application.Instanz.HasRootService<IImageService>())
                Application.Instanz.RegisterRootService<IImageService>(new ImageService(new ImageList()));
            using (var container = new Container())
            using (var box = new TextBox())
            {
                container.Add(new MiveniaErrorProvider());
                container.Add(box);
                // Both components are in one container, so the provider can offer its Label
                // extender property, which TypeDescriptor then lists for the text box.
                Assert.NotNull(TypeDescriptor.GetProperties(box)["Label"]);
            }
        }
    }
}
