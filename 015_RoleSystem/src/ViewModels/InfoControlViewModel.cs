/*
 * A Caliburn.Micro screen holding an info text, which defaults to "No Info Added" and is shown in
 * a message box on click.
 */
using Caliburn.Micro;
using RoleSystem.Models;
using System.Windows;

namespace RoleSystem.ViewModels
{
    public class InfoControlViewModel : Screen
    {
        public InfoControlViewModel()
        {
            InfoText = "No Info Added";
        }

        public string InfoText { get; set; }

        public void HandleClick(RoutedEventArgs e)
        {
            string messageBoxText = "Information";
            string caption = InfoText;
            var button = MessageBoxButton.OK;
            var icon = MessageBoxImage.Information;
            // MessageBox.Show takes the text first, so InfoText is the body and "Information" the
            // title.
            MessageBox.Show(caption, messageBoxText, button, icon);
        }
    }
}
