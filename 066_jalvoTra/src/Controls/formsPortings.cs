/*
 * Displays a PortingsViewModel in a WinForms panel. Setting ViewModel rebinds the two number boxes
 * and moves the change and notification handlers onto the new model. After that, a change to
 * PortingList or PortingRequest redraws the label and grid, and notifications appear as message
 * boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using zalmenix.OCH.ViewModels.Transport;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// The porting-details panel hosted by frmOCHPortings: a plain view of PortingsViewModel. The
    /// number range is typed in, Refresh runs the view model's search, and the portings found and
    /// the range searched are shown read-only. onClose is called when the panel is closed, which
    /// closes the hosting form.
    /// </summary>
    public class formsPortings : UserControl
    {
        private readonly TextBox txtNumber = new TextBox();
        private readonly TextBox txtToNumber = new TextBox();
        private readonly Button btnRefresh = new Button();
        private readonly Button btnClose = new Button();
        private readonly Label lblRequest = new Label();
        private readonly DataGridView grdPortings = new DataGridView();
        /// <summary>
        /// Null until ViewModel is set; Refresh and ShowResult both allow for that.
        /// </summary>
        private PortingsViewModel _viewModel;

        /// <summary>
        /// A public field the host assigns; Close does nothing while it is null.
        /// </summary>
        public Action onClose;

        public formsPortings()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            top.Controls.Add(new Label { Text = "Number", AutoSize = true, Anchor = AnchorStyles.Left });
            top.Controls.Add(txtNumber);
            top.Controls.Add(new Label { Text = "To number", AutoSize = true, Anchor = AnchorStyles.Left });
            top.Controls.Add(txtToNumber);
            btnRefresh.Text = "Refresh";
            // Does nothing before a view model is set; the command runs with a null parameter.
            btnRefresh.Click += (s, e) => _viewModel?.RefreshCommand.Execute(null);
            top.Controls.Add(btnRefresh);

            lblRequest.Dock = DockStyle.Top;
            lblRequest.AutoSize = true;

            grdPortings.Dock = DockStyle.Fill;
            grdPortings.ReadOnly = true;
            grdPortings.AllowUserToAddRows = false;
            grdPortings.AllowUserToDeleteRows = false;

            btnClose.Text = "Close";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Click += (s, e) => onClose?.Invoke();

            // The fill grid is added first and the edge controls after it, so the edge controls
            // dock first. The top bar ends up above the request label, the Close button sits at
            // the bottom, and the grid fills the rest.
            Controls.Add(grdPortings);
            Controls.Add(lblRequest);
            Controls.Add(top);
            Controls.Add(btnClose);
        }

        /// <summary>
        /// The view model shown; the number boxes are bound to its Number and ToNumber.
        /// </summary>
        public PortingsViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Unhooks the old view model so it no longer redraws this panel or shows its
                // notifications here.
                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                    _viewModel.UserNotificationHandler -= ShowNotification;
                }
                // The old bindings are dropped even when the same view model is set again, so
                // bindings never pile up.
                txtNumber.DataBindings.Clear();
                txtToNumber.DataBindings.Clear();
                _viewModel = value;
                if (_viewModel != null)
                {
                    // OnPropertyChanged pushes each keystroke to the view model at once, so
                    // Refresh sees the typed range without the box losing focus.
                    txtNumber.DataBindings.Add("Text", _viewModel, nameof(PortingsViewModel.Number), false, DataSourceUpdateMode.OnPropertyChanged);
                    txtToNumber.DataBindings.Add("Text", _viewModel, nameof(PortingsViewModel.ToNumber), false, DataSourceUpdateMode.OnPropertyChanged);
                    _viewModel.PropertyChanged += ViewModel_PropertyChanged;
                    _viewModel.UserNotificationHandler += ShowNotification;
                }
                // Redraws at once, so setting null clears both the label and the grid.
                ShowResult();
            }
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes, such as Number or ToNumber, do not redraw.
            if (e.PropertyName == nameof(PortingsViewModel.PortingList) || e.PropertyName == nameof(PortingsViewModel.PortingRequest))
                ShowResult();
        }

        private void ShowResult()
        {
            var request = _viewModel?.PortingRequest;
            // The dates use the current culture's short date pattern ("d"); with no request the
            // label is empty.
            lblRequest.Text = request == null ? "" :
                $"From {request.FromNumber}  To {request.ToNumber}  Type {request.Type}  State {request.State}  {request.FromDate:d} - {request.ToDate:d}";
            // ToList builds a new list for the grid to bind to; a null list or a null view model
            // clears the grid.
            grdPortings.DataSource = _viewModel?.PortingList?.ToList();
        }

        private void ShowNotification(string text)
        {
            // Owned by this panel, so the box is modal to the panel's window.
            MessageBox.Show(this, text);
        }
    }
}
