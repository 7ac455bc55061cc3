using Autofac;
using System.Windows.Controls;
namespace RoleSystem.Views
{
      /// <summary>
   /// Main window 
   /// </summary>
   public partial class DemoRootView : UserControl
   {
      /// <summary>
      /// Initialization
      /// </summary>
      public DemoRootView()
      {
         // Caliburn.Micro binds the named buttons and ActiveViewModel to view model members by
         // name.
         InitializeComponent();
      }
   }
}
