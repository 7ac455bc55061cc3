namespace Mobiles.Views.Dialogs {
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for RejectExportView.xaml
  /// </summary>
  public partial class RejectExportView : UserControl {

    public RejectExportView() {
      // The view has no code-behind logic beyond loading its XAML.
      this.InitializeComponent();
    }
  }
}
