// Stand-in for Telerik's WPF controls: the wizard, a content control showing one of its pages
// at a time, with next, previous, finish and cancel commands.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls.Wizard;

namespace Telerik.Windows.Controls
{
    public class WizardPage : HeaderedContentControl
    {
        /// <summary>
        /// The page's position in its wizard.
        /// </summary>
        public int Index { get; internal set; } = -1;
    }

    public class SelectedPageChangedEventArgs : RadRoutedEventArgs
    {
        public SelectedPageChangedEventArgs(WizardPage oldPage, WizardPage newPage)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }

        public WizardPage OldPage { get; }

        public WizardPage NewPage { get; }
    }

    public static class RadWizardCommands
    {
        public static ICommand MoveCurrentToNext { get; } = new RoutedUICommand("Next", "MoveCurrentToNext", typeof(RadWizardCommands));

        public static ICommand MoveCurrentToPrevious { get; } = new RoutedUICommand("Back", "MoveCurrentToPrevious", typeof(RadWizardCommands));

        public static ICommand Finish { get; } = new RoutedUICommand("Finish", "Finish", typeof(RadWizardCommands));

        public static ICommand Cancel { get; } = new RoutedUICommand("Cancel", "Cancel", typeof(RadWizardCommands));
    }

    [ContentProperty("WizardPages")]
    public class RadWizard : ContentControl
    {
        public static readonly DependencyProperty SelectedPageIndexProperty =
            DependencyProperty.Register("SelectedPageIndex", typeof(int), typeof(RadWizard), new PropertyMetadata(-1, (d, e) => ((RadWizard)d).OnSelectedPageIndexChanged((int)e.OldValue, (int)e.NewValue)));

        public RadWizard()
        {
            WizardPages.CollectionChanged += (s, e) =>
            {
                for (int i = 0; i < WizardPages.Count; i++)
                {
                    WizardPages[i].Index = i;
                }

                if (SelectedPageIndex < 0 && WizardPages.Count > 0)
                {
                    SelectedPageIndex = 0;
                }
            };
            // Next and Back only step SelectedPageIndex within the page range, and no event lets a
            // handler stop the move, unlike Telerik's wizard, whose Next and Previous events can
            // cancel navigation.
            CommandBindings.Add(new CommandBinding(RadWizardCommands.MoveCurrentToNext, (s, e) => SelectedPageIndex++, (s, e) => e.CanExecute = SelectedPageIndex < WizardPages.Count - 1));
            CommandBindings.Add(new CommandBinding(RadWizardCommands.MoveCurrentToPrevious, (s, e) => SelectedPageIndex--, (s, e) => e.CanExecute = SelectedPageIndex > 0));
            CommandBindings.Add(new CommandBinding(RadWizardCommands.Finish, (s, e) => Finish?.Invoke(this, new NavigationButtonsEventArgs(SelectedPage))));
            CommandBindings.Add(new CommandBinding(RadWizardCommands.Cancel, (s, e) => Cancel?.Invoke(this, new NavigationButtonsEventArgs(SelectedPage))));
        }

        public event EventHandler<SelectedPageChangedEventArgs> SelectionChanged;

        public event EventHandler<PageEventArgs> PageLoaded;

        public event EventHandler<NavigationButtonsEventArgs> Finish;

        public event EventHandler<NavigationButtonsEventArgs> Cancel;

        public ObservableCollection<WizardPage> WizardPages { get; } = new ObservableCollection<WizardPage>();

        /// <summary>
        /// A plain property that nothing reads: pages are swapped in as Content whatever its value,
        /// whereas in Telerik's wizard it decides whether a page's content is kept when the wizard
        /// moves away from that page.
        /// </summary>
        public bool IsContentPreserved { get; set; }

        public int SelectedPageIndex
        {
            get { return (int)GetValue(SelectedPageIndexProperty); }
            set { SetValue(SelectedPageIndexProperty, value); }
        }

        public WizardPage SelectedPage
        {
            get { return SelectedPageIndex >= 0 && SelectedPageIndex < WizardPages.Count ? WizardPages[SelectedPageIndex] : null; }
            set { SelectedPageIndex = WizardPages.IndexOf(value); }
        }

        private void OnSelectedPageIndexChanged(int oldIndex, int newIndex)
        {
            var oldPage = oldIndex >= 0 && oldIndex < WizardPages.Count ? WizardPages[oldIndex] : null;
            var newPage = SelectedPage;
            Content = newPage;
            SelectionChanged?.Invoke(this, new SelectedPageChangedEventArgs(oldPage, newPage));
            if (newPage != null)
            {
                PageLoaded?.Invoke(this, new PageEventArgs(newPage));
            }
        }
    }
}

namespace Telerik.Windows.Controls.Wizard
{
    public class PageEventArgs : RadRoutedEventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        public WizardPage Page { get; }
    }

    public class NavigationButtonsEventArgs : RadRoutedEventArgs
    {
        public NavigationButtonsEventArgs(WizardPage selectedPage)
        {
            SelectedPage = selectedPage;
        }

        public WizardPage SelectedPage { get; }

        public bool Cancel { get; set; }
    }
}
