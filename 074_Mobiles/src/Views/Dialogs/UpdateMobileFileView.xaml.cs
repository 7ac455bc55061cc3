/*
 * Code-behind that translates the controls in mainGrid on each Loaded event, once the view's
 * visual tree exists.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

using Translations.WPF;
namespace Mobiles.Views.Dialogs {
	/// <summary>
	/// Interaction logic for UpdateMobileFileView.xaml
	/// </summary>
	public partial class UpdateMobileFileView : UserControl {

    public UpdateMobileFileView() {
			this.InitializeComponent();
      this.Loaded += UpdateMobileFileView_Loaded;
			
		}

    private void UpdateMobileFileView_Loaded(object sender, RoutedEventArgs e) {

      this.mainGrid.Translate();

    }
  }
}
