/*
 * Tests for the elbeLix input controls. The numeric box is driven by assigning Text and reading
 * Text and IntValue back. One test sends a real key press through xdotool to a shown form and
 * pumps the message loop until it lands. The advance search test fills a text box inside the panel
 * hosted by the button, presses that panel's button, and captures the parameters from the click
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elbeLix;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.ElbeLix
{
    public class InputControlsTests
    {
        [Fact]
        public void NumericBoxKeepsDigitsAndFallsBackToDefaultText()
        {
            using (var box = new iNumericTextBox())
            {
                box.Text = "123";
                Assert.Equal(123, box.IntValue);

                // A text with any non-digit is refused as a whole, not cut to "12": Text is
                // cleared and IntValue becomes null.
                box.Text = "12a";
                Assert.Equal(string.Empty, box.Text);
                Assert.Null(box.IntValue);
            }
        }

        [Fact]
        public void NumericBoxTakesALeadingSignOnlyWhenAllowed()
        {
            using (var box = new iNumericTextBox())
            {
                // With AllowAddSubtractKey off, a leading minus is a refused character, so "-5"
                // clears the box just as a letter would.
                box.Text = "-5";
                Assert.Equal(string.Empty, box.Text);

                box.AllowAddSubtractKey = true;
                box.Text = "-5";
                Assert.Equal(-5, box.IntValue);
            }
        }

        [Fact]
        public void NumericBoxRefusesLettersAfterAnAllowedSign()
        {
            using (var box = new iNumericTextBox { AllowAddSubtractKey = true })
            {
                box.Text = "-5a";
                Assert.Equal(string.Empty, box.Text);
            }
        }

        /// <summary>A letter key pressed in a box holding a signed number (sent to its window with xdotool, as a user types it) is refused.</summary>
        [Fact]
        public void NumericBoxRefusesALetterKeyAfterASignedNumber()
        {
            using (var form = new System.Windows.Forms.Form())
            using (var box = new iNumericTextBox { AllowAddSubtractKey = true, Text = "-5" })
            {
                form.Controls.Add(box);
                form.Show();
                // Focus goes to the inner hosted text control, so the key is delivered to the
                // editor that filters typing rather than to the Rad wrapper.
                box.TextBoxElement.Children.OfType<RadTextBoxItem>().Single().HostedControl.Focus();
                var key = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", "key --window " + form.Handle + " a") { UseShellExecute = false });
                // Pumps at least 10 times, about 200 ms, and keeps pumping while xdotool is still
                // running, so the key message is handled before the assert.
                for (int i = 0; i < 10 || !key.HasExited; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }

                Assert.Equal("-5", box.Text);
            }
        }

        [Fact]
        public void AdvanceSearchHandsOverTrimmedTextPerColumnWhenSearchIsPressed()
        {
            var button = new RadAdvanceSearchButtonElement(new[] { "Name", "Phone" });
            Dictionary<string, string> atSearch = null;
            // Reads the parameters inside the handler, so the test sees what was handed over at
            // the moment of the click.
            button.OnAdvanceSearchButtonClicked += () => atSearch = button.AdvanceSearchParameters;
            var panel = (RadAdvanceSearchPanel)((RadHostItem)button.Items[0]).HostedControl;
            var criteria = panel.Controls[0];
            criteria.Controls.OfType<RadTextBox>().Single(t => t.Name == "Name").Text = "  Acme ";

            criteria.Controls.OfType<RadButton>().Single().PerformClick();

            // "  Acme " arrives trimmed, and the untouched Phone column is still present with an
            // empty value.
            Assert.Equal("Acme", atSearch["Name"]);
            Assert.Equal(string.Empty, atSearch["Phone"]);
        }
    }
}
