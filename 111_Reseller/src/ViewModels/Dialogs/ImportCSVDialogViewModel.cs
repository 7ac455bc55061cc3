/*
 * Lets the user pick a month and a set of CSV files in a modal window, then returns both as a
 * DialogResult. ChooseFiles and ClearFiles keep a private path list and the Files text shown to
 * the user in step. Show resets the month to the current UTC month and waits in the window manager
 * until Ok or Cancel stores the response it returns.
 */
using Caliburn.Micro;
using Reseller.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WPFDialogs.DialogResults;
using System.Windows;

namespace Reseller.ViewModels.Dialogs
{
    /// <summary>
    /// Screen is qualified because the imported System.Windows.Forms namespace also defines a
    /// Screen type.
    /// </summary>
    public class ImportCSVDialogViewModel : Caliburn.Micro.Screen
    {
        private readonly IWindowManager windowManager;
        private DialogResult<ImportDialogResult> response;
        private DateTime period;
        private string files;
        private string filePath;

        /// <summary>
        /// Holds the paths that Ok hands out. Only ChooseFiles adds to it and only ClearFiles
        /// empties it.
        /// </summary>
        private List<string> fileList = new List<string>();

        public ImportCSVDialogViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public DateTime Period
        {
            get => period;
            set
            {
                if (period == value) return;
                period = value;
                NotifyOfPropertyChange(() => Period);
            }
        }
        public string Files
        {
            get => files;
            set
            {
                if (files == value) return;
                files = value;
                NotifyOfPropertyChange(() => Files);
            }
        }
        public string FilePath
        {
            get => filePath;
            set
            {
                if (filePath == value) return;
                filePath = value;
                NotifyOfPropertyChange(() => FilePath);
            }
        }

        public void ChooseFiles()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "CSV files (*.csv)|*.csv";
            dlg.FilterIndex = 0;
            dlg.Multiselect = true;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Each accepted selection adds to what earlier picks gathered, so picking the same
                // file twice lists it twice.
                fileList.AddRange(dlg.FileNames.ToList());
                // Each name gets a trailing newline, so the text shows one path per line and
                // raises one change notice per file.
                dlg.FileNames.ToList().ForEach(x => Files += x + "\n");
            }
        }

        public void ClearFiles()
        {
            fileList.Clear();
            Files = string.Empty;
        }

        public void Ok()
        {
            // FilePaths receives this list object itself, and Period is cut to day 1 of its month.
            response = new DialogResult<ImportDialogResult>(System.Windows.Forms.DialogResult.OK, new ImportDialogResult { Period = new DateTime(Period.Year, Period.Month, 1), FilePaths = fileList });
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult<ImportDialogResult>(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose(false);
        }

        public DialogResult<ImportDialogResult> Show(string title)
        {
            // Only Period is reset here, so files picked during an earlier Show stay in the list.
            Period = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            

            windowManager.ShowDialog(this, null, settings);

            // Null if the window closed without Ok or Cancel running.
            return response;
        }
    }
}
