/*
 * Adapts one call-control log record for display. Each property reads straight through to the
 * wrapped CallControlLogDTO, and its attributes give a grid the column header, order, auto width
 * and read-only state. Nothing is copied, so a view sees the DTO's current values whenever it
 * reads, but it re-reads a value only after PropertyChanged is raised for that name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using VelroRaSystem.Contracts.DTOs;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace VelroRa.Presentations
{
    public class CallControlLog : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once in the constructor and never replaced; with a null DTO construction still
        /// succeeds, but every property getter then throws NullReferenceException.
        /// </summary>
        private readonly CallControlLogDTO data;

        public CallControlLog(CallControlLogDTO data)
        {
            this.data = data;
        }

        [DisplayName("Id")]
        [Display(Order = 1)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get => this.data.Id;
        }

        /// <summary>
        /// AutoGenerateField = false keeps this value out of generated columns, while it stays
        /// readable from code.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get => this.data.WLOperatorId;
        }

        /// <summary>
        /// Has no Display Order attribute, unlike its neighbours, so it takes no explicit position
        /// among the ordered columns.
        /// </summary>
        [DisplayName("Company Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => this.data.CompanyId;
        }

        [DisplayName("Employee Id")]
        [Display(Order = 2)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int EmployeeId
        {
            get => this.data.EmployeeId;
        }

        [DisplayName("Employee")]
        [Display(Order = 3)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string EmployeeName
        {
            get => this.data.EmployeeName;
        }

        [DisplayName("Extension")]
        [Display(Order = 5)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Extension
        {
            get => this.data.Extension;
        }

        [DisplayName("Command")]
        [Display(Order = 6)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Command
        {
            get => this.data.Command;
        }

        [DisplayName("Arguments")]
        [Display(Order = 7)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Arguments
        {
            get => this.data.Arguments;
        }
        [DisplayName("Success")]
        [Display(Order = 8)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public bool Success
        {
            get => this.data.Success;
        }

        [DisplayName("Error Message")]
        [Display(Order = 9)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string ErrorMessage
        {
            get => this.data.ErrorMessage;
        }

        [DisplayName("Recived")]
        [Display(Order = 10)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime Received
        {
            get => this.data.Received;
        }

        [DisplayName("Executed")]
        [Display(Order = 11)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime? Executed
        {
            // Nullable, unlike Received and Created, so a record can carry no execution time at
            // all.
            get => this.data.Executed;
        }

        [DisplayName("Created")]
        [Display(Order = 12)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime Created
        {
            get => this.data.Created;
        }

        /// <summary>
        /// Because every property reads from the DTO, code that changes the DTO must call this for
        /// the changed name; CallerMemberName fills in the calling member's name when no argument
        /// is passed.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call makes this a no-op when no handler is subscribed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
