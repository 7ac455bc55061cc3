using System.Windows.Controls;

namespace Statistics.Views
{
  /// <summary>
  /// Interaction logic for TeleStatisticView.xaml
  /// </summary>
  public partial class TeleStatisticView : UserControl
  {
    /// <summary>
    /// Plain container with no grid wiring, unlike the other statistics views.
    /// </summary>
    public TeleStatisticView()
    {
      this.InitializeComponent();
    }
  }
}
