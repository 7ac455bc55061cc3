using WhitelabelsWPF.Presentations;
using WhitelabelsWPF.ViewModels;
using Xunit;

namespace Enterprise.Tests.Whitelabels
{
    /// <summary>
    /// The dialogs' Show methods build WPF window settings, so they don't run under Mono; their
    /// button logic is tested on its own.
    /// </summary>
    public class WhitelabelDialogTests
    {
        [Theory]
        [InlineData("#ABCDEF", "0xFFABCDEF")]
        [InlineData("#ff00AA11", "0xff00AA11")]
        public void The_edit_dialog_stores_the_picked_colour_opaque_with_a_0x_prefix(string picked, string stored)
        {
            var value = new WLWebsiteConfigValue { Name = "ButtonColor", Value = "0xFF000000" };
            var dialog = new WLWebsiteConfigValueDetailsViewModel(new WLWindow(_ => { })) { SelectedConfigValue = value, SelectedColor = picked };

            dialog.Ok();

            Assert.Equal(stored, value.Value);
        }
    }
}
