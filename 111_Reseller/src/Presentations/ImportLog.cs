/*
 * Holds one import record for display in a bound view: an id, a file name, a period, start and
 * finish times, a cleanup flag, a migration flag and date, and the times of later processing
 * steps. Each property keeps its value in a private field. When a new value differs from the
 * stored one, the setter calls NotifyPropertyChanged, which raises PropertyChanged with the
 * property's name so bound controls refresh. The attributes only describe presentation: caption,
 * column order, read-only or hidden. Setters check nothing beyond equality, so any combination of
 * values is accepted.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Reseller.Presentations
{
    public class ImportLog : INotifyPropertyChanged
    {
        int id;
        /// <summary>
        /// DisplayName gives the caption and Display(Order) the column position, from 1 here to 11
        /// for MigratedDate. ReadOnly(true) marks the value as not editable for generators that
        /// honor these attributes.
        /// </summary>
        [DisplayName("Id")]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [System.ComponentModel.ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                // The guard skips both the store and the notification when the value is unchanged,
                // so repeated equal assignments raise nothing; every setter below follows this
                // pattern.
                if (id == value)
                    return;

                this.id = value;
                NotifyPropertyChanged();
            }
        }

        int wlOperatorId;
        /// <summary>
        /// AutoGenerateField = false asks column generators to leave this property out; code and
        /// explicit bindings can still use it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int WlOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value)
                    return;

                this.wlOperatorId = value;
                NotifyPropertyChanged();
            }
        }

        string fileName;
        [DisplayName("File Name")]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [System.ComponentModel.ReadOnly(true)]
        public string FileName
        {
            get { return fileName; }
            set
            {
                // String == compares contents ordinally, so another instance with the same text
                // counts as unchanged, and null equals only null.
                if (fileName == value)
                    return;

                this.fileName = value;
                NotifyPropertyChanged();
            }
        }

        System.DateTime period;
        [DisplayName("Period")]
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime Period
        {
            get { return period; }
            set
            {
                // DateTime equality compares ticks only, so a value with equal ticks but a
                // different Kind is treated as unchanged and the stored Kind is kept.
                if (period == value)
                    return;

                this.period = value;
                NotifyPropertyChanged();
            }
        }

        bool dataCleared;
        [DisplayName("Data Cleared")]
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [System.ComponentModel.ReadOnly(true)]
        public bool DataCleared
        {
            get { return dataCleared; }
            set
            {
                if (dataCleared == value)
                    return;

                this.dataCleared = value;
                NotifyPropertyChanged();
            }
        }

        System.DateTime importStarted;
        [DisplayName("Import Started")]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime ImportStarted
        {
            get { return importStarted; }
            set
            {
                if (importStarted == value)
                    return;

                this.importStarted = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// The nullable fields start as null; lifted == treats two nulls as equal and null against
        /// any date as different, so clearing a set date does raise PropertyChanged.
        /// </summary>
        System.Nullable<System.DateTime> imported;
        [DisplayName("Imported")]
        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        [System.ComponentModel.ReadOnly(true)]
        public System.Nullable<System.DateTime> Imported
        {
            get { return imported; }
            set
            {
                if (imported == value)
                    return;

                this.imported = value;
                NotifyPropertyChanged();
            }
        }

        System.Nullable<System.DateTime> deleted;


        [DisplayName("Deleted")]
        [System.ComponentModel.DataAnnotations.Display(Order = 7)]
        [System.ComponentModel.ReadOnly(true)]
        public System.Nullable<System.DateTime> Deleted
        {
            get { return deleted; }
            set
            {
                if (deleted == value)
                    return;

                this.deleted = value;
                NotifyPropertyChanged();
            }
        }

        System.Nullable<System.DateTime> lastNormalized;
        [DisplayName("Last Normalized")]
        [System.ComponentModel.DataAnnotations.Display(Order = 8)]
        [System.ComponentModel.ReadOnly(true)]
        public System.Nullable<System.DateTime> LastNormalized
        {
            get { return lastNormalized; }
            set
            {
                if (lastNormalized == value)
                    return;

                this.lastNormalized = value;
                NotifyPropertyChanged();
            }
        }


        System.Nullable<System.DateTime> lastAggregated;

        [DisplayName("Last Aggregated")]
        [System.ComponentModel.DataAnnotations.Display(Order = 9)]
        [System.ComponentModel.ReadOnly(true)]
        public System.Nullable<System.DateTime> LastAggregated
        {
            get { return lastAggregated; }
            set
            {
                if (lastAggregated == value)
                    return;

                this.lastAggregated = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Nothing in this class keeps migrated and migratedDate in step, so setting one leaves the
        /// other as it was.
        /// </summary>
        bool migrated;
        [DisplayName("Migrated")]
        [System.ComponentModel.DataAnnotations.Display(Order = 10)]
        [System.ComponentModel.ReadOnly(true)]
        public bool Migrated
        {
            get { return migrated; }
            set
            {
                if (migrated == value)
                    return;

                this.migrated = value;
                NotifyPropertyChanged();
            }
        }

        System.Nullable<System.DateTime> migratedDate;

        [DisplayName("Migrated Date")]
        [System.ComponentModel.DataAnnotations.Display(Order = 11)]
        [System.ComponentModel.ReadOnly(true)]
        public System.Nullable<System.DateTime> MigratedDate
        {
            get { return migratedDate; }
            set
            {
                if (migratedDate == value)
                    return;

                this.migratedDate = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        ///// Notifies subscribers of the property change.
        ///// </summary>
        ///// <param name="propertyName">Name of the property used to notify listeners.  This
        ///// value is optional and can be provided automatically when invoked from compilers that
        ///// support <see cref="CallerMemberNameAttribute"/>.</param>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // PropertyChanged is null while nobody has subscribed, so this check lets setters run
            // on an unbound instance without throwing.
            if (PropertyChanged != null)
            {
                // Setters pass no argument, so CallerMemberName supplies the property name, for
                // example "Period" from inside the Period setter.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
