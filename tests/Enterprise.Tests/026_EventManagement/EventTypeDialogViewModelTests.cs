using EventManagement.Presentations;
using EventManagement.ViewModels.Dialogs;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.EventManagement
{
    public class EventTypeDialogViewModelTests
    {
        // Show itself builds WPF window settings (WindowStyle, ResizeMode), which Mono cannot
        // load, so only the form's fields are tested here.
        [Fact]
        public void FormFieldsEditTheGivenValueInPlace()
        {
            var value = new MobileEventTypes { Name = "Old" };
            value.ObjectState = ObjectState.Unchanged;
            var dialog = new EventTypeDialogViewModel(null, null) { SelectedValue = value };

            dialog.Name = "Roaming";
            dialog.VisibilityInEventPlanner = true;

            Assert.Equal("Roaming", value.Name);
            Assert.True(value.VisibilityInEventPlanner);
            Assert.Equal(ObjectState.Modified, value.ObjectState);
        }
    }
}
