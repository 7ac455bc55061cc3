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

        [Fact]
        public void AdvanceSearchHandsOverTrimmedTextPerColumnWhenSearchIsPressed()
        {
            var button = new RadAdvanceSearchButtonElement(new[] { "Name", "Phone" });
            Dictionary<string, string> atSearch = null;
            button.OnAdvanceSearchButtonClicked += () => atSearch = button.AdvanceSearchParameters;
            var panel = (RadAdvanceSearchPanel)((RadHostItem)button.Items[0]).HostedControl;
            var criteria = panel.Controls[0];
            criteria.Controls.OfType<RadTextBox>().Single(t => t.Name == "Name").Text = "  Acme ";

            criteria.Controls.OfType<RadButton>().Single().PerformClick();

            Assert.Equal("Acme", atSearch["Name"]);
            Assert.Equal(string.Empty, atSearch["Phone"]);
        }
    }
}
