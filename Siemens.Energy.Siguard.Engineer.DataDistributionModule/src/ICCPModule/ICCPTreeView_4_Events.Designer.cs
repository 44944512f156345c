namespace Siemens.Energy.Siguard.Engineer.ICCPModule
{
    public partial class ICCPTreeView_4_Events
    {
        private ICCPTreeViewPresenter _presenter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView iccpTree_2ndPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList4Group;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ICCPTreeView_4_Events));
            this.iccpTree_2ndPage = new System.Windows.Forms.TreeView();
            this.imageList4Group = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // iccpTree_2ndPage
            // 
            this.iccpTree_2ndPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iccpTree_2ndPage.ImageIndex = 0;
            this.iccpTree_2ndPage.ImageList = this.imageList4Group;
            this.iccpTree_2ndPage.Location = new System.Drawing.Point(0, 42);
            this.iccpTree_2ndPage.Margin = new System.Windows.Forms.Padding(0);
            this.iccpTree_2ndPage.Name = "iccpTree_2ndPage";
            this.iccpTree_2ndPage.SelectedImageIndex = 0;
            this.iccpTree_2ndPage.ShowNodeToolTips = true;
            this.iccpTree_2ndPage.Size = new System.Drawing.Size(150, 108);
            this.iccpTree_2ndPage.TabIndex = 1;
            this.iccpTree_2ndPage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.iccpTree_2ndPage_MouseUp);
            this.iccpTree_2ndPage.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.iccpTree_2ndPage_AfterSelect);
            this.iccpTree_2ndPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.iccpTree_2ndPage_MouseDown);
            this.iccpTree_2ndPage.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.iccpTree_2ndPage_ItemDrag);
            // 
            // imageList4Group
            // 
            this.imageList4Group.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4Group.ImageStream")));
            this.imageList4Group.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList4Group.Images.SetKeyName(0, "MeasuringGroup.png");
            this.imageList4Group.Images.SetKeyName(1, "Critical.ico");
            this.imageList4Group.Images.SetKeyName(2, "Folder.ico");
            this.imageList4Group.Images.SetKeyName(3, "DeviceMaster.png");
            this.imageList4Group.Images.SetKeyName(4, "Folder.ico");
            this.imageList4Group.Images.SetKeyName(5, "ArchiveFillLevel100.png");
            this.imageList4Group.Images.SetKeyName(6, "ArchiveFillLevel50.png");
            this.imageList4Group.Images.SetKeyName(7, "ArchiveFillLevel90.png");
            this.imageList4Group.Images.SetKeyName(8, "DataArchive.ico");
            this.imageList4Group.Images.SetKeyName(9, "IslandDetection.png");
            this.imageList4Group.Images.SetKeyName(10, "PSRCurve.png");
            this.imageList4Group.Images.SetKeyName(11, "Event_32.png");
            this.imageList4Group.Images.SetKeyName(12, "HistoricalMeasuredValues.ico");
            this.imageList4Group.Images.SetKeyName(13, "ICCPServer.png");
            this.imageList4Group.Images.SetKeyName(14, "OPCHost.ico");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.iccpTree_2ndPage, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(150, 150);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(150, 18);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Events";
            // 
            // ICCPTreeView_4_Events
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ICCPTreeView";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
