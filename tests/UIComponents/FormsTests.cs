/*
 * Checks two Windows Forms behaviours, each inside UiThread.Run. A message dialog with a default
 * button returns the caption of the button that was pressed. A bare BaseForm can be shown while no
 * other form opens beside it.
 */
using System.Linq;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    public class FormsTests
    {
        private class PlainForm : BaseForm
        {
        }

        [Fact]
        public void AQuestionWithADefaultButtonOpensAndGivesThePressedButton() => UiThread.Run(() =>
        {
            // The test expects shown to hold exactly one dialog text, and that text must contain
            // the question.
            var shown = Dialogs.Answer("Keep");

            var pressed = MessageDialog.Show("Delete the pack?", "Avatars", MessageBoxIcon.Question, true, new[] { "Delete", "Keep" }, "Keep");

            Assert.Equal("Keep", pressed);
            Assert.Contains("Delete the pack?", shown.Single());
        });

        [Fact]
        public void ABaseFormOpensWithNoErrorBox() => UiThread.Run(() =>
        {
            using (var form = new PlainForm())
            {
                form.Show();
                Application.DoEvents();

                // Only the test form may be open after pending messages are processed, so any
                // extra window opened while showing it, such as an error box, fails this
                // comparison.
                Assert.Equal(new Form[] { form }, Application.OpenForms.Cast<Form>());
            }
        });
    }
}
