/*
 * Runs a modal dialog for releasing phone numbers. Show applies window settings and calls LoadData
 * to sort the numbers and fill From/To, then opens the view through the window manager. Ok sends
 * the sorted list to the client's ReleaseNumbers call. On success it shows a message and closes
 * with true; otherwise HandleAndShowErrors passes the returned errors to the dialog handler.
 * Cancel closes with null. From, To and Numbers raise change notifications so the bound view
 * refreshes.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using WPFDialogs;
using ApiClients.NumberCentralAPI;
using NumberCentral.Contracts.DTO;
using WPFDialogs.Interfaces;
using CommonDTO;
using NumberCentral.Dialogs.DialogResults;

namespace NumberCentral.ViewModels.Dialogs
{
    public class ReleaseNumberViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly INumberCentralClient numberClient;
        private readonly IDialogHandler dialogHandler;
        private WithholdResult data;
        private NumberRangeDTO range;
        private List<NumberDTO> numbers;
        List<NumberDTO> allNumbers;

        private long from;
        public long From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
                NotifyOfPropertyChange(() => From);
            }
        }

        private long to;
        public long To
        {
            get 
            {
                return to;
            }
            set
            {
                to = value;
                NotifyOfPropertyChange(() => To);
            }
        }

        public List<NumberDTO> Numbers
        {
            get { return numbers; }
            set
            {
                numbers = value;
                NotifyOfPropertyChange(() => Numbers);
            }
        }

        public string FromStr
        {
            get
            {
                return Translations.Translation.GetTranslation("From:");
            }
        }
        public string ToStr
        {
            get
            {
                return Translations.Translation.GetTranslation("To:");
            }
        }
        public string CancelStr
        {
            get
            {
                return Translations.Translation.GetTranslation("Cancel");
            }
        }

        public ReleaseNumberViewModel(INumberCentralClient numberClient, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.numberClient = numberClient;
            this.dialogHandler = dialogHandler;
        }
        /// <summary>
        /// Sends the list that LoadData sorted, so LoadData must have run first. The call is
        /// awaited before the dialog decides whether to close or to stay open and show errors.
        /// </summary>
        public async void Ok()
        {
            var reqNumbers = this.Numbers;

            ResponseDTO<List<NumberDTO>> res = await numberClient.ReleaseNumbers(reqNumbers);

            if (res.Success)
            {
                System.Windows.MessageBox.Show("Numre succesfuldt frigivet", "Success", System.Windows.MessageBoxButton.OK);
                this.TryClose(true);
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke frigives");
            }
        }

        /// <summary>
        /// Every ErrorDTO becomes one Error, with its Code turned into text, and all of them go
        /// under a single key, message. For example, codes 4 and 7 give one entry, message → [("4",
        /// …), ("7", …)]. An empty list still shows the heading with no entries, and a null list
        /// throws at the foreach.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            Dictionary<string, List<WPFDialogs.Presentation.Error>> e = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            List<WPFDialogs.Presentation.Error> m = new List<WPFDialogs.Presentation.Error>();

            foreach (var x in errors)
            {
                m.Add(new WPFDialogs.Presentation.Error(x.Code.ToString(), x.Message));
            }

            e.Add(message, m);

            dialogHandler.ShowErrors(e);
        }

        /// <summary>
        /// numbers must not be null, and it must not be empty when range is null.
        /// </summary>
        public void LoadData(NumberRangeDTO range, List<NumberDTO> numbers, List<NumberDTO> allNumbers)
        {
            this.range = range;
            // The list is sorted ascending by MSISDN and stored in the field directly, so no
            // Numbers change notification is raised here. From and To, by contrast, go through
            // their setters.
            this.numbers = numbers.OrderBy(x => x.MSISDN).ToList();
            this.allNumbers = allNumbers;
            
            if(this.range != null)
            {
                From = this.range.RangeFrom;
                To = this.range.RangeTo;
            }
            else
            {
                // Without a range, the bounds are the smallest and largest MSISDN. For example,
                // 300, 100, 200 sort to 100, 200, 300, giving From 100 and To 300.
                From = this.numbers.FirstOrDefault().MSISDN;
                To = this.numbers.LastOrDefault().MSISDN;
            }
        }

        public void Cancel()
        {
            // Closing with null, unlike Ok's true, tells the window manager the dialog was
            // dismissed.
            this.TryClose(null);
        }
        /// <summary>
        /// LoadData runs before ShowDialog so the bound values are ready when the view opens.
        /// ShowDialog blocks until the window closes, and the result is then built with None and
        /// the data field, however the dialog was closed.
        /// </summary>
        public DialogResult<WithholdResult> Show(NumberRangeDTO range, List<NumberDTO> numbers, List<NumberDTO> allNumbers, string title = null)
        {
            dynamic settings = new ExpandoObject();

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300; // Sets the minimum width to 300 pixels
            settings.Title = "Release";
           
            this.LoadData(range, numbers, allNumbers);
            windowManager.ShowDialog(this, null, settings);

            return new DialogResult<WithholdResult>(System.Windows.Forms.DialogResult.None, data);
        }
    }
}
