namespace Mobiles.Views.Dialogs {
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for ErrorsContinueDialogView.xaml
  /// </summary>
  public partial class ErrorsContinueDialogView : UserControl {
    
    public ErrorsContinueDialogView() {
      // The view holds only the buttons defined in its XAML.
      this.InitializeComponent();
    }
  }
}
