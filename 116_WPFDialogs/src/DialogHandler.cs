/*
 * Opens the library's modal dialogs behind IDialogHandler. History requests go unchanged to one
 * injected HistoryViewModel, while every error request gets a new ErrorsDialogViewModel built on
 * the shared window manager. The ErrorDTO overloads first overwrite messages in place from an
 * optional code-to-text table, then convert each DTO to a Presentation.Error whose code is the
 * numeric code as text. The single-message overloads wrap their input in a one-entry dictionary,
 * so every error path ends in ErrorsDialogViewModel.Show with a message-to-errors map.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WPFDialogs.ViewModels;

namespace WPFDialogs
{
    public class DialogHandler : IDialogHandler
    {
        private readonly IWindowManager windowManager;
        private readonly IMapper mapper;
        /// <summary>
        /// One instance serves all six history overloads, so repeated history requests reuse the
        /// same view model rather than creating one per call.
        /// </summary>
        private readonly HistoryViewModel historyViewModel;

        public DialogHandler(IWindowManager windowManager, IMapper mapper, HistoryViewModel historyViewModel)
        {
            this.windowManager = windowManager;
            this.mapper = mapper;
            this.historyViewModel = historyViewModel;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default)
        {
            return historyViewModel.Show(id, tableName, title, icon);
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default)
        {
            return historyViewModel.Show(tableAndRowIds , title, icon);
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default)
        {
            return historyViewModel.Show(id, tableNames, title, icon);
        }

        /// <summary>
        /// The Uri overloads mirror the DialogImage ones; they differ only in passing a custom icon
        /// location instead of a built-in image.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null)
        {
            return historyViewModel.Show(id, tableName, title, iconUri);
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null)
        {
            return historyViewModel.Show(tableAndRowIds, title, iconUri);
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null)
        {
            return historyViewModel.Show(id, tableNames, title, iconUri);
        }

        public DialogResult<DialogResults.ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            var viewModel = new ErrorsDialogViewModel(windowManager);
            return viewModel.Show(errors, title);
        }

        public DialogResult<DialogResults.ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null)
        {
            var errorsList = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            // The message becomes the only key, and the single error is grouped under it.
            errorsList.Add(message, new List<WPFDialogs.Presentation.Error>() { error } );

            var viewModel = new ErrorsDialogViewModel(windowManager);
            return viewModel.Show(errorsList, title);
        }

        public DialogResult<DialogResults.ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Flattening keeps references to the same DTO objects, so the translations written
            // here show up in errors before the mapping below.
            TranslateErrors(errors.SelectMany(x => x.Value).ToList(), translations);

            var errorsList = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            foreach (var error in errors)
            {
                // The keys come from a dictionary, so Add cannot meet a duplicate here.
                errorsList.Add(error.Key, MapErrors(error.Value));
            }

            return ShowErrors(errorsList, title);
        }

        public DialogResult<DialogResults.ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            TranslateErrors(errors, translations);

            var errorsList = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            errorsList.Add(message, MapErrors(errors));

            var viewModel = new ErrorsDialogViewModel(windowManager);
            return viewModel.Show(errorsList, title);
        }

        /// <summary>
        /// Copies the code and message in list order; for example, a DTO with code 404 and message
        /// "x" becomes Error("404", "x").
        /// </summary>
        private List<WPFDialogs.Presentation.Error> MapErrors(List<ErrorDTO> errors)
        {
            List<WPFDialogs.Presentation.Error> list = new List<WPFDialogs.Presentation.Error>();
            foreach (ErrorDTO error in errors)
            {
                list.Add(new WPFDialogs.Presentation.Error(error.ErrorCode.ToString(), error.Message));
            }
            return list;
        }

        private void TranslateErrors(List<ErrorDTO> data, Dictionary<int, string> errorMessageTranslations)
        {
            // A null table leaves every message as it is.
            if (errorMessageTranslations == null) return;

            // Only codes present in the table change: with {404: "Not found"}, a 404 error gets
            // that text while a 500 error keeps its own. The filter ensures the key exists, so
            // GetValueOrDefault never falls back to its default. Messages are overwritten on the
            // caller's objects.
            List<ErrorDTO> listItems = data.Where(x => errorMessageTranslations.ContainsKey(x.ErrorCode)).ToList();
            listItems.ForEach(x => x.Message = errorMessageTranslations.GetValueOrDefault(x.ErrorCode));
        }
    }
}
