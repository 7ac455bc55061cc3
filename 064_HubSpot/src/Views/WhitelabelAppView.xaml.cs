/*
 * Connects the view to its WhitelabelAppViewModel. Whenever the DataContext changes to such a view
 * model, the view registers itself as that model's TranslateView. TranslateNow translates the
 * controls inside mainGrid.
 */
using System.Windows;
using HubSpot.ViewModels;
using Translations.WPF;
using WpfControls.Layout;

namespace HubSpot.Views
{
    /// <summary>
    /// Interaction logic for WhitelabelAppView.xaml
    /// </summary>
    public partial class WhitelabelAppView : ITranslateView
    {

        public WhitelabelAppView()
        {
            InitializeComponent();
            this.DataContextChanged += WhitelabelAppView_DataContextChanged;
        }

        public WhitelabelAppViewModel ViewModel => DataContext as WhitelabelAppViewModel;

        private void WhitelabelAppView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Other or null data contexts are ignored.
            if (ViewModel == null)
                return;

            ViewModel.TranslateView = this;
        }
        
        public void TranslateNow()
        {
            WPFFormTranslations.Translate(mainGrid);
        }
    }
}
