/*
 * Holds the history rows for one table row shown in one tab, together with a view of those rows
 * filtered by column name. Assigning HistoryData sorts the rows newest first and rebuilds the list
 * of column names. When column filtering is off, it also republishes every row as the filtered
 * collection. Choosing a column rebuilds the filtered view from HistoryData, and turning filtering
 * off clears the column. Each change raises PropertyChanged for binding.
 */
using ErpService.Contracts.DTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;

namespace WPFDialogs.Presentation
{
    public class HistoryTabItem : INotifyPropertyChanged
    {
        private List<DataHistoryDTO> _historyData;

        public HistoryTabItem(string tableName, int rowId)
        {
            _historyData = new List<DataHistoryDTO>();

            this.TableName = tableName;
            this.RowId = rowId;
        }

        public string TableName { get; set; }

        public int RowId { get; set; }

        public List<DataHistoryDTO> HistoryData
        {
            get
            {
                return _historyData;
            }
            set
            {
                // Sorting by LastEdit in descending order puts the latest edit first; assigning
                // null throws here.
                _historyData = value.OrderByDescending(dh => dh.LastEdit).ToList();
                ColumnNames = _historyData.Select(hd => hd.ColumnName).Distinct().ToList();

                // While column filtering is on, the filtered collection is not rebuilt here; it
                // changes only when SelectedColumn is set to a different value.
                if (!FilterByColumnName)
                {
                    FilteredHistoryData = new ObservableCollection<DataHistoryDTO>(_historyData);
                }
                OnNotifyPropertyChanged("HistoryData");
            }
        }

        private ObservableCollection<DataHistoryDTO> filteredHistoryData;
        public ObservableCollection<DataHistoryDTO> FilteredHistoryData
        {
            get { return filteredHistoryData; }
            set
            {
                filteredHistoryData = value;
                OnNotifyPropertyChanged("FilteredHistoryData");
            }
        }

        private List<string> _columnNames = new List<string>();
        public List<string> ColumnNames
        {
            get
            {
                // Each read returns a new sorted copy, so stored {Name, Age} reads as {Age, Name},
                // and edits to the returned list never reach the stored one.
                return _columnNames.OrderBy(c => c).ToList();
            }
            set
            {
                _columnNames = value;
                OnNotifyPropertyChanged("ColumnNames");
            }
        }

        private string selectedColumn;
        public string SelectedColumn
        {
            get
            {
                return selectedColumn;
            }
            set
            {
                if (selectedColumn != value)
                {
                    selectedColumn = value;
                    OnNotifyPropertyChanged("SelectedColumn");

                    // A null selection means no filter; otherwise only rows whose ColumnName
                    // equals the selection are kept, compared case-sensitively.
                    if (selectedColumn == null)
                    {
                        FilteredHistoryData = new ObservableCollection<DataHistoryDTO>(HistoryData);
                    }
                    else
                    {
                        FilteredHistoryData = new ObservableCollection<DataHistoryDTO>(HistoryData.Where(hd => SelectedColumn != null && hd.ColumnName.Equals(SelectedColumn)).ToList());
                    }
                }
            }
        }

        private bool filterByColumnName;
        public bool FilterByColumnName
        {
            get { return filterByColumnName; }
            set
            {
                filterByColumnName = value;
                OnNotifyPropertyChanged("FilterByColumnName");
                // Turning filtering off resets the column to null, which restores all rows through
                // the SelectedColumn setter when a column was selected.
                if (!filterByColumnName)
                {
                    SelectedColumn = null;
                }
            }
        }

        public Theme TelerikTheme
        {
            get
            {
                return StyleManager.ApplicationTheme;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnNotifyPropertyChanged(string ptopertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(ptopertyName));
            }
        }
    }
}
