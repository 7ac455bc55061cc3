using System.Collections.Generic;
using System.ComponentModel;
using Mobiles.Contracts.DTOs;

namespace Mobiles.Dialogs.PresentationClasses
{
    /// <summary>
    /// A tab of the history dialog: one history table and its rows, loaded when first shown.
    /// </summary>
    public class HistoryTabItem : INotifyPropertyChanged
    {
        private List<DataHistoryDTO> historyData = new List<DataHistoryDTO>();

        public HistoryTabItem(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; }

        public List<DataHistoryDTO> HistoryData
        {
            get => historyData;
            set { historyData = value; NotifyOfPropertyChange(nameof(HistoryData)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
