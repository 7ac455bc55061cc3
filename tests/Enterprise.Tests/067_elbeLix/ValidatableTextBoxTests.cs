/*
 * Tests for RadValidatableTextBox. Each test sets ValidateType, assigns Text and reads
 * IsInputValid and the inner element's background colour. Text holding several entries is split on
 * ';' and is valid only when each entry is.
 */
using System;
using System.Drawing;
using elbeLix;
using Xunit;

namespace Enterprise.Tests.ElbeLix
{
    public class ValidatableTextBoxTests
    {
        [Fact]
        public void EmailListIsValidOnlyWhenEveryAddressIsAndInvalidTextIsColoured()
        {
            using (var box = new RadValidatableTextBox { ValidateType = RadValidatableTextBoxType.Email })
            {
                // A space after the separator is accepted, so entries are taken trimmed.
                box.Text = "anna@example.dk; bo@example.com";
                Assert.True(box.IsInputValid);

                box.Text = "anna@example.dk;not-an-address";
                Assert.False(box.IsInputValid);
                Assert.Equal(box.InvalidBackgroundColor, box.TextBoxElement.BackColor);
            }
        }

        [Fact]
        public void PhoneListIsValidOnlyWhenEveryNumberIs()
        {
            using (var box = new RadValidatableTextBox { ValidateType = RadValidatableTextBoxType.Phone })
            {
                box.Text = "+45 12 34 56 78;87654321";
                Assert.True(box.IsInputValid);

                // A single bad entry fails the whole list, whether it comes first or last.
                box.Text = "call me;+45 12 34 56 78";
                Assert.False(box.IsInputValid);

                box.Text = "call me";
                Assert.False(box.IsInputValid);
            }
        }

        [Fact]
        public void IgnoredCharactersAreStrippedAndMayNotHoldTheSplitCharacter()
        {
            using (var box = new RadValidatableTextBox { ValidateType = RadValidatableTextBoxType.Phone })
            {
                box.IgnoredCharacters = new[] { "tel:" };
                // "tel:" is removed before the number is checked, so the remaining "+4512345678"
                // validates.
                box.Text = "tel:+4512345678";
                Assert.True(box.IsInputValid);

                // An ignored string containing ';' is refused with a plain Exception.
                Assert.Throws<Exception>(() => box.IgnoredCharacters = new[] { "a;b" });
            }
        }

        [Fact]
        public void BoxWithoutValidationTypeTakesAnyTextWithNormalColours()
        {
            using (var box = new RadValidatableTextBox())
            {
                box.Text = "Anything at all";
                Assert.True(box.IsInputValid);
                Assert.Equal(Color.White, box.TextBoxElement.BackColor);
            }
        }

        [Fact]
        public void BlankTextIsValidOnlyWhenTheBoxMayBeEmpty()
        {
            using (var box = new RadValidatableTextBox { ValidateType = RadValidatableTextBoxType.Email })
            {
                // Whitespace-only text counts as blank and passes under the default CanNullable.
                box.Text = "  ";
                Assert.True(box.IsInputValid);

                // Changing CanNullable alone re-evaluates IsInputValid without setting Text again.
                box.CanNullable = false;
                Assert.False(box.IsInputValid);
            }
        }
    }
}
