namespace jalvano
{
    partial class frmSchedulerView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null; 
        internal Telerik.WinControls.UI.RadScheduler RadScheduler1;
        internal Telerik.WinControls.UI.RadSchedulerNavigator RadSchedulerNavigator1;
        internal Telerik.WinControls.UI.SchedulerBindingDataSource SchedulerBindingDataSource1;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.DateTimeInterval dateTimeInterval1 = new Telerik.WinControls.UI.DateTimeInterval();
            Telerik.WinControls.UI.SchedulerDailyPrintStyle schedulerDailyPrintStyle1 = new Telerik.WinControls.UI.SchedulerDailyPrintStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSchedulerView));
            Telerik.WinControls.UI.AppointmentMappingInfo appointmentMappingInfo1 = new Telerik.WinControls.UI.AppointmentMappingInfo();
            Telerik.WinControls.UI.ResourceMappingInfo resourceMappingInfo1 = new Telerik.WinControls.UI.ResourceMappingInfo();
            this.RadSchedulerNavigator1 = new Telerik.WinControls.UI.RadSchedulerNavigator();
            this.RadScheduler1 = new Telerik.WinControls.UI.RadScheduler();
            this.SchedulerBindingDataSource1 = new Telerik.WinControls.UI.SchedulerBindingDataSource();            
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadSchedulerNavigator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadScheduler1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulerBindingDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulerBindingDataSource1.EventProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulerBindingDataSource1.ResourceProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // RadSchedulerNavigator1
            // 
            this.RadSchedulerNavigator1.AssociatedScheduler = this.RadScheduler1;
            this.RadSchedulerNavigator1.DateFormat = "yyyy/MM/dd";
            this.RadSchedulerNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.RadSchedulerNavigator1.Location = new System.Drawing.Point(0, 0);
            this.RadSchedulerNavigator1.Name = "RadSchedulerNavigator1";
            this.RadSchedulerNavigator1.NavigationStepType = Telerik.WinControls.UI.NavigationStepTypes.Day;
            this.RadSchedulerNavigator1.RootElement.StretchVertically = false;
            this.RadSchedulerNavigator1.Size = new System.Drawing.Size(803, 77);
            this.RadSchedulerNavigator1.TabIndex = 2;
            this.RadSchedulerNavigator1.Text = "RadSchedulerNavigator1";
            this.RadSchedulerNavigator1.ShowWeekendStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadSchedulerNavigator1_ShowWeekendStateChanged);
            this.RadSchedulerNavigator1.NavigateForwardsClick += new System.EventHandler(this.RadSchedulerNavigator1_NavigateForwardsClick);
            this.RadSchedulerNavigator1.NavigateBackwardsClick += new System.EventHandler(this.RadSchedulerNavigator1_NavigateBackwardsClick);
            this.RadSchedulerNavigator1.NavigateTodayButton.Click += new System.EventHandler(this.NavigateTodayButton_Click);
            // 
            // RadScheduler1
            // 
            dateTimeInterval1.End = new System.DateTime(((long)(0)));
            dateTimeInterval1.Start = new System.DateTime(((long)(0)));
            this.RadScheduler1.AccessibleInterval = dateTimeInterval1;
            this.RadScheduler1.AppointmentTitleFormat = null;
            this.RadScheduler1.Culture = new System.Globalization.CultureInfo("da-DK");
            this.RadScheduler1.DataSource = null;
            this.RadScheduler1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RadScheduler1.GroupType = Telerik.WinControls.UI.GroupType.None;
            this.RadScheduler1.HeaderFormat = "dd dddd";
            this.RadScheduler1.Location = new System.Drawing.Point(0, 77);
            this.RadScheduler1.Name = "RadScheduler1";
            schedulerDailyPrintStyle1.AppointmentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            schedulerDailyPrintStyle1.DateEndRange = new System.DateTime(2014, 2, 5, 0, 0, 0, 0);
            schedulerDailyPrintStyle1.DateHeadingFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            schedulerDailyPrintStyle1.DateStartRange = new System.DateTime(2014, 1, 31, 0, 0, 0, 0);
            schedulerDailyPrintStyle1.PageHeadingFont = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.RadScheduler1.PrintStyle = schedulerDailyPrintStyle1;
            this.RadScheduler1.ShowAllDayAppointmentStatus = true;
            this.RadScheduler1.Size = new System.Drawing.Size(803, 414);
            this.RadScheduler1.TabIndex = 3;
            this.RadScheduler1.Text = "RadScheduler1";
            this.RadScheduler1.AppointmentMoved += new System.EventHandler<Telerik.WinControls.UI.AppointmentMovedEventArgs>(this.RadScheduler1_AppointmentMoved);
            this.RadScheduler1.AppointmentDropped += new System.EventHandler<Telerik.WinControls.UI.AppointmentMovedEventArgs>(this.RadScheduler1_AppointmentDropped);
            this.RadScheduler1.AppointmentDeleted += new System.EventHandler<Telerik.WinControls.UI.SchedulerAppointmentEventArgs>(this.RadScheduler1_AppointmentDeleted);
            this.RadScheduler1.AppointmentAdded += new System.EventHandler<Telerik.WinControls.UI.AppointmentAddedEventArgs>(this.RadScheduler1_AppointmentAdded);
            this.RadScheduler1.ActiveViewChanged += new System.EventHandler<Telerik.WinControls.UI.SchedulerViewChangedEventArgs>(this.RadScheduler1_ActiveViewChanged);
            this.RadScheduler1.AppointmentEditDialogShowing += new System.EventHandler<Telerik.WinControls.UI.AppointmentEditDialogShowingEventArgs>(this.RadScheduler1_AppointmentEditDialogShowing);
            // 
            // SchedulerBindingDataSource1
            // 
            this.SchedulerBindingDataSource1.EventProvider.DataMember = "Appointments";
            appointmentMappingInfo1.AllDay = "AllDayEvent";
            appointmentMappingInfo1.BackgroundId = "BackgroundId";
            appointmentMappingInfo1.Description = "Description";
            appointmentMappingInfo1.End = "End";
            appointmentMappingInfo1.Location = "Location";
            appointmentMappingInfo1.MasterEventId = "MasterEventId";
            appointmentMappingInfo1.RecurrenceRule = "RecurrenceRule";
            appointmentMappingInfo1.ResourceId = "ResourceID";
            appointmentMappingInfo1.Resources = "AppointmentsResources_Appointments";
            appointmentMappingInfo1.Start = "Start";
            appointmentMappingInfo1.StatusId = "StatusID";
            appointmentMappingInfo1.Summary = "Summary";
            appointmentMappingInfo1.UniqueId = "ID";
            this.SchedulerBindingDataSource1.EventProvider.Mapping = appointmentMappingInfo1;
            this.SchedulerBindingDataSource1.ResourceProvider.DataMember = "Resources";
            resourceMappingInfo1.Id = "ID";
            resourceMappingInfo1.Image = "Image";
            resourceMappingInfo1.Name = "Name";
            this.SchedulerBindingDataSource1.ResourceProvider.Mapping = resourceMappingInfo1;
            // 
            // frmSchedulerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(803, 491);
            this.Controls.Add(this.RadScheduler1);
            this.Controls.Add(this.RadSchedulerNavigator1);
            this.Name = "frmSchedulerView";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmSchedulerView";
            this.Load += new System.EventHandler(this.frmSchedulerView_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.RadSchedulerNavigator1, 0);
            this.Controls.SetChildIndex(this.RadScheduler1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadSchedulerNavigator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadScheduler1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulerBindingDataSource1.EventProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulerBindingDataSource1.ResourceProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SchedulerBindingDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
