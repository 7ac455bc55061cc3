/*
 * Backs an employee details panel: it holds the selected employee, turns the employee's picture
 * bytes into a frozen BitmapImage for display, fills in the company name from the company service
 * and loads the department list from the ERP service. Assigning Employee starts SetEmployeeData,
 * which swaps the picture at once and only then awaits the company lookup. OpenFile replaces the
 * picture with the bytes of a file the user picks and redisplays it. OnLoaded is called separately
 * to fill Departments, and assigning ListViewModel hands this panel to the list view model as its
 * TranslateInfoPanel.
 */
using Caliburn.Micro;
using Employees.Presentations;
using Employees.Services.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Translations;
using WpfControls;
using WpfControls.Layout;

using Telerik.Windows.Controls;
using System.Windows;
using Serilog;
using CommonDTO.Extensions;

namespace Employees.ViewModels
{
    public class EmployeeDetailsPanelViewModel : CommonListViewModel, ITranslateView
    {
        #region Private/Internal/Protected Fields

        private readonly IEventAggregator eventHandler;

        private readonly IWindowManager _windowManager;

        private Employee? employee;

        private EmployeeListViewModel? listViewModel;

        private readonly ICompanyService companyService;
        private readonly IErpService erpService;
        private readonly IEmployeeService employeeService;
        private BitmapImage? bitmapImage;
        /// <summary>
        /// Starts as an empty collection, so bindings have a non-null list before OnLoaded replaces
        /// it.
        /// </summary>
        private ObservableCollection<Department> departments = [];

        #endregion Private/Internal/Protected Fields

        #region Public Constructors

        public EmployeeDetailsPanelViewModel(
            IEventAggregator eventAggregator,
            IWindowManager windowManager,
            ICompanyService companyService,
            IErpService erpService,
            IEmployeeService employeeService,
            IConfiguration configuration) : base(configuration, eventAggregator)
        {
            this.eventHandler = eventAggregator;
            this._windowManager = windowManager;
            this.companyService = companyService;
            this.erpService = erpService;
            this.employeeService = employeeService;

            ThemeColor = WpfHelperMethods.GetLabelColor("");
        }

        #endregion Public Constructors

        #region Public Properties

        public Employee? Employee
        {
            get => employee;
            set
            {
                // Assigning the instance that is already current returns here, so there is no
                // image reload, no company lookup and no change notification.
                if (employee == value)
                    return;

                employee = value;
                // Not awaited, so the company lookup finishes after the setter returns and
                // CompanyName can arrive late.
                SetEmployeeData();
                NotifyOfPropertyChange(() => Employee);
            }
        }

        public EmployeeListViewModel? ListViewModel
        {
            get => listViewModel;
            set
            {
                listViewModel = value;
                // Registers this panel with the list view model as its TranslateInfoPanel, so the
                // list side can reach this panel's translation.
                listViewModel.TranslateInfoPanel = this;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Does nothing until a view has set itself as TranslateView; the dialog views below do the
        /// same with their own view models once loaded.
        /// </summary>
        public void TranslateNow()
        {
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }

        /// <summary>
        /// The picture is replaced before the first await, so it appears as soon as Employee is
        /// assigned, while CompanyName is filled in only when the service answers.
        /// </summary>
        public async Task SetEmployeeData()
        {
            // set byte array as image
            if (Employee?.Picture != null)
            {
                LoadImage(Employee.Picture);
            }
            else
            {
                // Passing null makes LoadImage clear BitmapImage, so an employee without a picture
                // doesn't keep showing the previous employee's photo.
                LoadImage(null!);
            }             
           
            // The employee is captured before the await, so the company name is written to the
            // employee the lookup was started for, even if Employee changes before the service
            // answers.
            var current = Employee;
            if (current != null)
            {
                var companyResponse = await companyService.GetCompany(current.Company);
                // When the lookup fails, CompanyName keeps whatever value it already had.
                if (companyResponse.Success)
                {
                    current.CompanyName = companyResponse.Data.Name;
                }
            }                   
        }

        public void OpenFile(RadButton button)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {

                Filter = "PNG files|*.png|Jpeg files|*.jpg",
                CheckFileExists = true,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
                Multiselect = false,
                Title = Translation.GetTranslation("Select picture for user profile")
            };

            var result = dlg.ShowDialog();
            if (result == true)
            {

                // The whole file is copied into memory and stored as the employee's Picture bytes,
                // then LoadImage decodes those bytes for display.
                var stream = dlg.OpenFile();
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {                                               
                        stream.CopyTo(ms);

                        //set the employee image property
                        Employee!.Picture = ms.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    // After a failed copy the error message is shown and LoadImage below redraws
                    // whatever Picture still holds, which is normally the earlier picture.
                    MessageBox.Show(ex.Message);                    
                }
                  
                LoadImage(Employee.Picture);                
            }
        }

        private void LoadImage(byte[] imageData)
        {            
            // Null and zero-length data both count as no picture and clear the display.
            if (imageData == null || imageData.Length == 0)
            {
                BitmapImage = null;
                return;
            }

            // Always create a fresh copy from a new MemoryStream
            var bitmap = new BitmapImage();
            using (var ms = new MemoryStream(imageData))
            {
                ms.Position = 0;                           // defensive: ensure not at end
                bitmap.BeginInit();
                bitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad decodes all the pixels during EndInit, which is what lets the
                // MemoryStream be disposed at the end of the using block without losing the image.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = null;                   // just to be explicit
                bitmap.StreamSource = ms;
                bitmap.EndInit();
            }
            bitmap.Freeze();                              // important for cross-thread safety

            BitmapImage = bitmap;            
        }

        /// <summary>
        /// Fetches the departments for the given operator id and replaces the whole collection, so
        /// bindings get one property change instead of per-item notifications.
        /// </summary>
        public async Task OnLoaded(int wloperatorId)
        {            
            var response = await erpService.GetDepartments(wloperatorId);
            Departments = new ObservableCollection<Department>(response);
        }

        #endregion Public Methods

        public ObservableCollection<Department> Departments
        {
            get => departments;
            set
            {
                if (departments == value)
                    return;
                departments = value;
                NotifyOfPropertyChange("Departments");
            }
        }

        public BitmapImage? BitmapImage
        {
            get => bitmapImage;
            set 
            {
                // Unlike Departments there is no equality check, so every assignment raises a
                // notification, including repeated nulls for employees without pictures.
                bitmapImage = value;
                NotifyOfPropertyChange(() => BitmapImage);
            }
        }
    }
}
