/*
 * A modal dialog view model for choosing an Excel or CSV file of mobiles, or for saving a template
 * file that the mobile service supplies. Show stores the company id, presets a Cancel result, and
 * waits in the window manager until the dialog closes. Ok and Cancel replace that result, and Ok
 * carries the current file path. GetTemplate passes the stored company id, so it relies on Show
 * having run first.
 */
using Caliburn.Micro;
using Microsoft.Win32.SafeHandles;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Presentation;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Translations;

namespace Mobiles.ViewModels.Dialogs
{
    public class UpdateMobileFileViewModel : Screen
    {
        /// <summary>
        /// Stays 0 until Show assigns it; GetTemplate sends it to the service.
        /// </summary>
        private int companyId;
        private readonly IWindowManager windowManager;
        private readonly IMobileService mobileService;
        /// <summary>
        /// Returned by Show after the dialog closes; Ok and Cancel overwrite it.
        /// </summary>
        private DialogResult<UpdateMobileFileTemplateResult> response;
        private string filePath;
        private bool showBusyIndicator = false;

        public UpdateMobileFileViewModel(IWindowManager windowManager, IMobileService mobileService)
        {
            this.windowManager = windowManager;
            this.mobileService = mobileService;
        }

        #region Properties
        public string FilePath
        {
            get { return filePath; }
            set
            {
                // Returning early avoids raising a change notification when the value is
                // unchanged.
                if (filePath == value) return;
                filePath = value;
                NotifyOfPropertyChange(() => FilePath);
            }
        }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        #endregion

        #region Public Methods

        public void ChooseFiles()
        {
            var csvFilter = "Csv File (*.csv)|*.csv";
            var excelFilter = "Excel files (*.xlsx)|*.xlsx";
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog()
            {
                Filter = excelFilter + "|" + csvFilter,
                FilterIndex = 0,
                Multiselect = true,
                RestoreDirectory = true
            };
            var result = openFileDialog.ShowDialog();
            // Dismissing the picker leaves any earlier FilePath in place.
            if (result != System.Windows.Forms.DialogResult.OK) return;
            // With Multiselect on, FileName gives only the first selected file.
            FilePath = openFileDialog.FileName;

        }

        public async Task GetTemplate()
        {
            var dialog = new System.Windows.Forms.SaveFileDialog();
            var csvFilter = "Csv File (*.csv)|*.csv";
            var excelFilter = "Excel files (*.xlsx)|*.xlsx";
            dialog.Filter = excelFilter + "|" + csvFilter;
            dialog.FilterIndex = 0;
            dialog.RestoreDirectory = true;
            // The suggested file name comes from the "Mobiles" translation entry.
            dialog.FileName = Translation.GetTranslation("Mobiles");
            var saveResult = dialog.ShowDialog();

            if (saveResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // Any extension other than exactly ".csv" requests Excel; for example, "list.csv"
            // gives Csv, while "list.CSV" or "list.xlsx" gives Excel.
            var fileType = FileType.Excel;

            var ext = Path.GetExtension(dialog.FileName);

            if (ext == ".csv")
            {
                fileType = FileType.Csv;
            }

            // The indicator stays raised while the service call is awaited.
            ShowBusyIndicator = true;

            var response = await mobileService.GetMobileFileTemplate(companyId, fileType);

            // On a failed response the indicator is cleared and no file is written.
            if (!response.Success)
            {
                ShowBusyIndicator = false;
                return;
            }

            // FileMode.Create truncates an existing file, so the template fully replaces it.
            using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
            {
                byte[] bytes = response.Data.ToArray();
                file.Write(bytes, 0, bytes.Length);
                file.Close();
            }

            ShowBusyIndicator = false;
        }

        public void ClearFiles()
        {
            // After this, Ok returns an empty path.
            FilePath = string.Empty;
        }

        public void Cancel()
        {
            response = new DialogResult<UpdateMobileFileTemplateResult>(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose(false);
        }

        public void Ok()
        {
            // The path may be null if no file was ever chosen, or empty after ClearFiles.
            response = new DialogResult<UpdateMobileFileTemplateResult>(System.Windows.Forms.DialogResult.OK, new UpdateMobileFileTemplateResult
            {
                FilePath = this.filePath,
            });
            TryClose(true);
        }

        public DialogResult<UpdateMobileFileTemplateResult> Show(string title, int companyId)
        {
            this.companyId = companyId;
            // Presetting Cancel covers the dialog being closed without Ok or Cancel.
            response = new DialogResult<UpdateMobileFileTemplateResult>(System.Windows.Forms.DialogResult.Cancel, null);

            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Height = 550;

            // ShowDialog blocks until the window closes, so the response is read only after Ok,
            // Cancel or another close.
            windowManager.ShowDialog(this, null, settings);

            // The result is set only by Ok or Cancel; closing the window another way returns the
            // Cancel result set at the start of this call.
            return response;
        }

        #endregion
    }
}
