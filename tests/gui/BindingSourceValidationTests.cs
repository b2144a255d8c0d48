/*
 * Checks that a MiveniaBindingSource applies the bound object's Mandatory attribute when a control
 * writes through a binding. Emptying the name leaves the source both dirty and in error.
 */
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.validation.attributes;
using Xunit;

namespace com.mivenia.tests.gui
{
    [Collection("gui")]
    public class BindingSourceValidationTests
    {
        public class Eintrag
        {
            [Mandatory]
            public string Name { get; set; } = "Anna";
        }

        public BindingSourceValidationTests()
        {
            GuiTestEnvironment.Ensure();
        }

        [Fact]
        public void EmptiedMandatoryFieldIsAnError()
        {
            using (var form = new Form())
            {
                var textBox = new TextBox();
                form.Controls.Add(textBox);
                var source = new MiveniaBindingSource { DataSource = new Eintrag() };
                Binding binding = textBox.DataBindings.Add("Text", source, "Name", true);
                // Showing the form gives the text box its binding context, so the binding is
                // active before the text changes.
                form.Show();

                textBox.Text = string.Empty;
                // WriteValue pushes the empty text into Name at once, instead of waiting for the
                // text box to lose focus.
                binding.WriteValue();

                Assert.True(source.IsDirty);
                Assert.True(source.HasErrors);
            }
        }
    }
}
