/*
 * Hosts a list of product cloud factory mappings in a form and keeps a separate details panel in
 * step with it. When the bootstrapped view loads, the form subscribes to events, passes the
 * filters and the current company to the list view model, applies any layout stored earlier and
 * builds the details bootstrapper. Selection-change events and the details window being shown both
 * lead to ConfigValueChanged, which copies the product lists and the selected mapping into the
 * details view model. A save-done event clears the change flag and then either closes the form or
 * calls the ribbon's OnOpenForm. Unsaved changes are read from the row states.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using GarbeVia.Presentations;
using GarbeVia.ViewModels;
using GarbeVia.ViewModels.Dialogs;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using WpfControls;
using WpfControls.Layout;
using WpfWinforms;
using jalvoTra.RibbonClasses;

namespace jalvoTra
{
    /// <summary>
    /// Receives SaveDoneEvent and SelectionChangedEvent through the EventSender subscription made
    /// once the view has loaded.
    /// </summary>
    public class ProductCloudFactoryMappingListView : WpfForm<ProductCloudFactoryMappingListViewModel>, Caliburn.Micro.IHandle<Events.SaveDoneEvent>, Caliburn.Micro.IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Hosts the details view model in RadProgram.DetailsElementHost. It is set lazily on view
        /// load and replaced whenever GetCustomToolWindowContent runs while tool window content is
        /// present.
        /// </summary>
        protected WinformsCaliburnBootstrapper<ProductCloudFactoryMappingDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// False until OnBootStrapperViewLoaded runs. Until then SetLayoutData only stores its
        /// input in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds at most one pending layout. A later SetLayoutData before load overwrites an
        /// earlier one, and the value is cleared once applied.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public ProductCloudFactoryMappingListView( Autofac.IContainer container )
            : base( container )
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if( EventSender != null )
            {
                EventSender.Subscribe( this );
            }
            if( ViewModel != null )
            {
                // Filters are keyed by Identity, so two filters with the same Identity would make
                // ToDictionary throw an ArgumentException.
                var dictionary = Filter
                    .ToDictionary( x => x.Identity, x => x.StringValues );
                ViewModel.Filters = dictionary;
                ViewModel.CompanyId = Helper.CurrentCompany;
            }
            OnThemeChanged();
            // Set before the pending layout is replayed so that SetLayoutData applies it instead
            // of storing it again.
            bootStrapperIsReady = true;
            if( !string.IsNullOrWhiteSpace( layout ) )
            {
                SetLayoutData( layout );
                layout = null;
            }
            OnThemeChanged();
            // Reapplies any search text already entered in the program so the newly opened list
            // starts out filtered by it.
            var searchText = RadProgram.Search;
            if( !string.IsNullOrWhiteSpace( searchText ) )
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox( searchText );
            }

            // Built only once here, so repeated loads do not stack a second set of ViewLoaded and
            // KeyDownEvent handlers.
            if( detailsBootStrapper == null )
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<ProductCloudFactoryMappingDetailViewModel>( RadProgram.DetailsElementHost, IOC.diContainer );
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        /// <summary>
        /// Reads the view model's layout stream to the end as text, which is the input
        /// SetLayoutData expects. Returns an empty string when there is no view model or no stream.
        /// </summary>
        public string GetLayoutData()
        {
            var layoutData = "";
            if( ViewModel != null )
            {
                var stream = ViewModel.GetLayout();
                if( stream != null )
                {
                    var reader = new StreamReader( stream );
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        /// <summary>
        /// Converts the layout text to UTF-8 bytes and passes them to the view model as a stream.
        /// Once the view is ready, null, empty or whitespace text is ignored.
        /// </summary>
        public void SetLayoutData( string layoutData )
        {
            if( !bootStrapperIsReady )
            {
                layout = layoutData;
                return;
            }

            if( ViewModel != null && !string.IsNullOrWhiteSpace( layoutData ) )
            {
                var byteArray = Encoding.UTF8.GetBytes( layoutData );
                MemoryStream stream = new MemoryStream( byteArray );
                ViewModel.SetLayout( stream );
            }
        }

        void Caliburn.Micro.IHandle<Events.SaveDoneEvent>.Handle( Events.SaveDoneEvent e )
        {
            // Clears the base flag. The overridden getter still reports changes while any mapping
            // is not Unchanged.
            HasChanges = false;
            // A missing SaveEvent counts the same as close-on-success, so only an explicit request
            // to stay open keeps the form and refreshes the ribbon.
            if( e.SaveEvent == null || e.SaveEvent.CloseOnSucces )
            {
                Close();
            }
            else
            {
                RadProgram.ribclass?.OnOpenForm();
            }
        }

        public override bool HasChanges
        {
            get
            {
                // Computed from the rows rather than stored: the form has unsaved changes while
                // any mapping is in a state other than Unchanged.
                return ViewModel != null && ViewModel.ProductCloudFactoryMappings.Any( x => x.ObjectState != ObjectState.Unchanged );
            }
            set { base.HasChanges = value; }
        }

        /// <summary>
        /// Shows the details host at a fixed size and returns it. When tool window content exists,
        /// a fresh details bootstrapper with its own handlers replaces the one in the field, and
        /// its ViewLoaded then fills it from the list.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if( RadProgram.ToolWindowContent != null )
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<ProductCloudFactoryMappingDetailViewModel>( RadProgram.DetailsElementHost, IOC.diContainer );
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Seeds a newly loaded details view with the list's theme, translations, product lists and
        /// selected mapping, with the busy indicator shown while the values are copied.
        /// </summary>
        private void DetailsBootStrapperViewLoaded( object sender, EventArgs e )
        {
            if( detailsBootStrapper?.ViewModel != null )
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.Products = ViewModel.Products;
                detailsBootStrapper.ViewModel.CFProducts = ViewModel.CFProducts;
                detailsBootStrapper.ViewModel.SelectedProductCloudFactoryMapping = ViewModel.SelectedProductCloudFactoryMapping;

                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Refreshes the details panel as soon as it is shown, through the same path as a selection
        /// change.
        /// </summary>
        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Does nothing unless the details window is open and the details view model exists.
        /// Otherwise it pushes the current product lists and selected mapping, but not the theme,
        /// which only DetailsBootStrapperViewLoaded sets.
        /// </summary>
        public void ConfigValueChanged()
        {
            if( !RadMain.Instance.DetailsWindowOpen )
            {
                return;
            }

            if( detailsBootStrapper?.ViewModel == null )
            {
                return;
            }

            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.Products = ViewModel.Products;
            detailsBootStrapper.ViewModel.CFProducts = ViewModel.CFProducts;
            detailsBootStrapper.ViewModel.SelectedProductCloudFactoryMapping = ViewModel.SelectedProductCloudFactoryMapping;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        void Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle( Events.SelectionChangedEvent message )
        {
            // Events whose ViewModelType differs from this list's view model type belong to other
            // views and are ignored.
            if( message.ViewModelType != ViewModel.GetType() )
                return;

            ConfigValueChanged();

            // Ribbon row-dependent state is refreshed after the details panel, and this step is
            // skipped when no ribbon class is available.
            RibbonClass ribbonClass = RadProgram?.GetRibbonClass;
            ribbonClass?.OnSelectedRowChanged();
        }

        /// <summary>
        /// Releases the designer components container when disposing, then disposes the base form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 800, 450 );
            this.Text = "ProductCloudFactoryMappingListView";
        }
    }
}
