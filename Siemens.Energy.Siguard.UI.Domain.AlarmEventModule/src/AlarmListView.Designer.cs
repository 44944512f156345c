namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    partial class AlarmListView
    {
        /// <summary>
        /// Designer-Komponenten
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initialisierung der Steuerelemente
        /// </summary>
        private void InitializeComponent()
        {
            this.eventList = new AlarmEventList();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.eventList)).BeginInit();
            this.SuspendLayout();
            // 
            // eventList
            // 
            this.eventList.AllowUserToAddRows = false;
            this.eventList.AllowUserToDeleteRows = false;
            this.eventList.AllowUserToOrderColumns = true;
            this.eventList.AllowUserToResizeRows = false;
            this.eventList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.eventList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.eventList.CurrentLocator = ((long)(0));
            this.eventList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eventList.DragDropIndicatorColumnIndex = -1;
            this.eventList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.eventList.LeftLocator = ((long)(0));
            this.eventList.LeftTimeFrame = ((long)(0));
            this.eventList.Location = new System.Drawing.Point(0, 0);
            this.eventList.LocatorColumnIndex = 0;
            this.eventList.LocatorState = AlarmEventList.LocatorStates.None;
            this.eventList.Name = "eventList";
            this.eventList.RightLocator = ((long)(0));
            this.eventList.RightTimeFrame = ((long)(0));
            this.eventList.RowHeadersVisible = false;
            this.eventList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.eventList.Size = new System.Drawing.Size(835, 530);
            this.eventList.SortOrderDirection = System.ComponentModel.ListSortDirection.Descending;
            this.eventList.Suspended = false;
            this.eventList.TabIndex = 0;
            this.eventList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.EventList_CellFormatting);
            this.eventList.Busy += new System.EventHandler<BusyEventArgs>(this.EventList_Busy);
            this.eventList.Sorted += new System.EventHandler(this.EventList_Sorted);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Siemens.Energy.Siguard.UI.Infrastructure.Interface.HelpProviderHelper.HelpNamespace;
            this.helpProvider.SetHelpKeyword(this, "1050");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            // 
            // AlarmListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventList);
            this.Name = "AlarmListView";
            this.helpProvider.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(835, 530);
            this.Load += new System.EventHandler(this.EventListView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.eventList)).EndInit();
            this.ResumeLayout(false);
        }

        private AlarmEventList eventList;
        private System.Windows.Forms.HelpProvider helpProvider;
    }
}
