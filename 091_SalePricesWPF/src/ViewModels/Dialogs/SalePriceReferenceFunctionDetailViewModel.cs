/*
 * Edits one SalePriceReferenceFunction in a modal Caliburn.Micro dialog. Show loads the item, the
 * reference tables, the functions and the theme into bound properties, builds window settings in
 * an ExpandoObject, creates the Escape and Ctrl+S commands, then waits on
 * windowManager.ShowDialog. Ok and Cancel store a DialogResult in the response field and close the
 * screen, and Show returns that field once the dialog ends. While the dialog is open,
 * ReferenceChanged and IdentityFunctionChanged copy display names from the lookup lists onto the
 * edited item by matching its ids.
 */
using System.Collections.Generic;
using SalePricesWPF.Presentations;
using Telerik.Windows.Controls;
using System.Dynamic;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls.Input;
using System.Windows;
using System.Windows.Input;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq;
using System.Windows.Documents;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using IdentityService.DTO;

namespace SalePricesWPF.ViewModels.Dialogs
{
    public class SalePriceReferenceFunctionDetailViewModel : Screen
    {
        #region Fields

        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Only Ok and Cancel assign this. If the window closes any other way, Show returns
        /// whatever was stored before, which is null on the first use.
        /// </summary>
        private DialogResult<SalePriceReferenceFunction> response;
        private bool showBusyIndicator;
        private Theme telerikTheme;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private SalePriceReferenceFunction selectedSalePriceReferenceFunction;
        private SalePriceReferenceFunctionListViewModel listViewModel;
        private List<Function> functions = new List<Function>();
        private List<SalePriceReferenceTable> salePriceReferenceTables = new List<SalePriceReferenceTable>();
        /// <summary>
        /// Default width; Show replaces it with 186 before the dialog opens.
        /// </summary>
        private int gridColumnOneWidth = 130;
        private bool showButtons;
        /// <summary>
        /// Both commands stay null until Show creates them, and their properties raise no change
        /// notification when that happens.
        /// </summary>
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        #endregion

        #region Constructor

        public SalePriceReferenceFunctionDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }
        #endregion

        #region Properties

        public ITranslateView TranslateView { get; set; }
        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;

            set
            {
                // The equality guard skips the notification when the value is unchanged; most
                // setters below follow this pattern.
                if(showBusyIndicator == value)
                {
                    return;
                }

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;

            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;
                // A null theme keeps the previous color. Show assigns ThemeColor right after
                // TelerikTheme, so during Show the color derived here is overwritten.
                if (value != null) ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public string ThemeColor
        {
            get => themeColor;

            set
            {
                if (themeColor == value)
                {
                    return;
                }

                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public SalePriceReferenceFunction SelectedSalePriceReferenceFunction
        {
            get => selectedSalePriceReferenceFunction;
            set
            {
                if (selectedSalePriceReferenceFunction == value)
                {
                    return;
                }

                selectedSalePriceReferenceFunction = value;
                NotifyOfPropertyChange(() => SelectedSalePriceReferenceFunction);
            }
        }

        public SalePriceReferenceFunctionListViewModel ListViewModel
        {
            get => listViewModel;
            // Unlike the other setters, this one raises no change notification, so bindings to
            // ListViewModel are not refreshed when it changes.
            set
            {
                if (listViewModel == value)
                {
                    return;
                }

                listViewModel = value;
            }
        }

        public List<Function> Functions
        {
            get => functions;
            set
            {
                if (functions == value)
                {
                    return;
                }

                functions = value;
                NotifyOfPropertyChange(() => Functions);
            }
        }

        public List<SalePriceReferenceTable> SalePriceReferenceTables
        {
            get => salePriceReferenceTables;
            set
            {
                if (salePriceReferenceTables == value)
                {
                    return;
                }

                salePriceReferenceTables = value;
                NotifyOfPropertyChange(() => SalePriceReferenceTables);
            }

        }

        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                if (value == gridColumnOneWidth)
                {
                    return;
                }

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get => showButtons;

            set
            {
                if (value == showButtons)
                {
                    return;
                }

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Keeps ReferenceName in step with ReferenceId by taking the TableName of the first table
        /// with a matching Id. For example, ReferenceId 5 with tables 3 and 5 copies the name of
        /// table 5; with no match, ReferenceName becomes null.
        /// </summary>
        public void ReferenceChanged()
        {
            if(SelectedSalePriceReferenceFunction == null)
            {
                return;
            }
            
            SelectedSalePriceReferenceFunction.ReferenceName = SalePriceReferenceTables.Where(x => x.Id == SelectedSalePriceReferenceFunction.ReferenceId).FirstOrDefault()?.TableName;
        }

        /// <summary>
        /// Same lookup for the identity function: the first Function whose ID equals
        /// IdentityFunction supplies the name, or null when none matches.
        /// </summary>
        public void IdentityFunctionChanged()
        {
            if(SelectedSalePriceReferenceFunction == null)
            {
                return;
            }

            SelectedSalePriceReferenceFunction.IdentityFunctionName = Functions.Where(x => x.ID == SelectedSalePriceReferenceFunction.IdentityFunction).FirstOrDefault()?.Name;

        }

        /// <summary>
        /// TryClose(true) passes true as the window's dialog result, while response carries OK
        /// together with the current item back to Show.
        /// </summary>
        public void Ok()
        {
            response = new DialogResult<SalePriceReferenceFunction>(System.Windows.Forms.DialogResult.OK, SelectedSalePriceReferenceFunction);
            TryClose(true);
        }

        /// <summary>
        /// Cancel still returns the current item, so callers must check the result code rather than
        /// whether an item is present.
        /// </summary>
        public void Cancel()
        {
            response = new DialogResult<SalePriceReferenceFunction>(System.Windows.Forms.DialogResult.Cancel, SelectedSalePriceReferenceFunction);
            TryClose();
        }

        #endregion

        #region 'Commands

        /// <summary>
        /// Clears the backing field directly, so no notification is raised. The response field is
        /// left untouched, and Show returns its earlier value.
        /// </summary>
        public void DisposeView()
        {
            selectedSalePriceReferenceFunction = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // Translation is a no-op until a TranslateView has been assigned.
            if(TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        #endregion


        #region Command Props

        public SimpleDelegateCommand CancelCommand => cancelCommand;
        public SimpleDelegateCommand OkCommand => okCommand;
        #endregion

        /// <summary>
        /// The properties are set before ShowDialog so the view's bindings see them when the window
        /// opens. The method returns only after the window has closed.
        /// </summary>
        public DialogResult<SalePriceReferenceFunction> Show(SalePriceReferenceFunction value, List<SalePriceReferenceTable> references, List<Function> functions, Theme telerikTheme, string title)
        {
            //Set variables
            SelectedSalePriceReferenceFunction = value;
            // 186 overrides the 130 default set on the field.
            ShowButtons = true;
            GridColumnOneWidth = 186;
            SalePriceReferenceTables = references;
            Functions = functions;
            TelerikTheme = telerikTheme;
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // These entries are passed as ShowDialog's settings argument, which Caliburn.Micro
            // applies to the matching properties of the created window.
            dynamic dLayoutManager = new ExpandoObject();
            dLayoutManager.WindowStyle = WindowStyle.ThreeDBorderWindow;
            dLayoutManager.ShowInTaskbar = true;
            dLayoutManager.Title = title;
            dLayoutManager.WindowState = WindowState.Normal;
            dLayoutManager.ResizeMode = ResizeMode.NoResize;
            dLayoutManager.MinWidth = 300;
            dLayoutManager.MaxWidth = 600;
            dLayoutManager.MaxHeight = 750;
            // Each Show call builds new commands, replacing any from an earlier call. Escape
            // triggers Cancel.
            cancelCommand = new SimpleDelegateCommand((x) => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand((x) => Ok());
            // Ctrl+S triggers Ok.
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Modal call. Ok or Cancel runs inside it and fills response before control returns to
            // the next line.
            windowManager.ShowDialog(this, null, dLayoutManager);
            return response;
        }
    }
}
