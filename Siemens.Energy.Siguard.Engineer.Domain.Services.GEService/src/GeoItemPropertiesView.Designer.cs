namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    partial class GeoItemPropertiesView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GeoGeneralProps = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._internalName = new System.Windows.Forms.TextBox();
            this._displayName = new System.Windows.Forms.TextBox();
            this._description = new System.Windows.Forms.TextBox();
            this.GeoCoordinates = new System.Windows.Forms.TabPage();
            this._ElementCoordinatesGridView = new System.Windows.Forms.DataGridView();
            this.Longitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Latitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Height = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CoordinatesToolStrip = new System.Windows.Forms.ToolStrip();
            this.GeoProps = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.ClearCameraPosBtn = new System.Windows.Forms.Button();
            this.SetCameraPosBtn = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SetMaxLod = new System.Windows.Forms.Button();
            this.SetMinLod = new System.Windows.Forms.Button();
            this.MeasurementProps = new System.Windows.Forms.TabPage();
            this._ElementMeasurementGridView = new System.Windows.Forms.DataGridView();
            this.MeasurementName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MeasurementType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MeasurementId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._IsPushing = new System.Windows.Forms.CheckBox();
            this._ShowChildren = new System.Windows.Forms.CheckBox();
            this.TypeLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripAddCoordinate = new System.Windows.Forms.ToolStripButton();
            this.toolStripRemoveCoordinate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.FlyToCoordinate = new System.Windows.Forms.ToolStripButton();
            this.ChangeCoordinate = new System.Windows.Forms.ToolStripButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.ElementLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PropertiesTab = new System.Windows.Forms.TabControl();
            this.GeoGeneralProps.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.GeoCoordinates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ElementCoordinatesGridView)).BeginInit();
            this.GeoProps.SuspendLayout();
            this.MeasurementProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ElementMeasurementGridView)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.PropertiesTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // GeoGeneralProps
            // 
            this.GeoGeneralProps.AutoScroll = true;
            this.GeoGeneralProps.Controls.Add(this.tableLayoutPanel2);
            this.GeoGeneralProps.Location = new System.Drawing.Point(4, 22);
            this.GeoGeneralProps.Margin = new System.Windows.Forms.Padding(0);
            this.GeoGeneralProps.Name = "GeoGeneralProps";
            this.GeoGeneralProps.Padding = new System.Windows.Forms.Padding(3);
            this.GeoGeneralProps.Size = new System.Drawing.Size(656, 462);
            this.GeoGeneralProps.TabIndex = 0;
            this.GeoGeneralProps.Text = "Properties";
            this.GeoGeneralProps.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 81.30081F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.69919F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 487F));
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._internalName, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._displayName, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this._description, 2, 2);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 11;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(584, 298);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Internal name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 58);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Description";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 29);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 23);
            this.label5.TabIndex = 2;
            this.label5.Text = "Displayed Name";
            // 
            // _internalName
            // 
            this._internalName.Location = new System.Drawing.Point(99, 3);
            this._internalName.Name = "_internalName";
            this._internalName.Size = new System.Drawing.Size(404, 20);
            this._internalName.TabIndex = 5;
            // 
            // _displayName
            // 
            this._displayName.Location = new System.Drawing.Point(99, 26);
            this._displayName.Name = "_displayName";
            this._displayName.Size = new System.Drawing.Size(403, 20);
            this._displayName.TabIndex = 6;
            // 
            // _description
            // 
            this._description.Location = new System.Drawing.Point(99, 55);
            this._description.Name = "_description";
            this._description.Size = new System.Drawing.Size(404, 20);
            this._description.TabIndex = 7;
            // 
            // GeoCoordinates
            // 
            this.GeoCoordinates.Controls.Add(this._ElementCoordinatesGridView);
            this.GeoCoordinates.Controls.Add(this.CoordinatesToolStrip);
            this.GeoCoordinates.Location = new System.Drawing.Point(4, 22);
            this.GeoCoordinates.Margin = new System.Windows.Forms.Padding(0);
            this.GeoCoordinates.Name = "GeoCoordinates";
            this.GeoCoordinates.Size = new System.Drawing.Size(656, 462);
            this.GeoCoordinates.TabIndex = 1;
            this.GeoCoordinates.Text = "Coordinates";
            this.GeoCoordinates.UseVisualStyleBackColor = true;
            // 
            // _ElementCoordinatesGridView
            // 
            this._ElementCoordinatesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ElementCoordinatesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Longitude,
            this.Latitude,
            this.Height});
            this._ElementCoordinatesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ElementCoordinatesGridView.Location = new System.Drawing.Point(0, 25);
            this._ElementCoordinatesGridView.Name = "_ElementCoordinatesGridView";
            this._ElementCoordinatesGridView.Size = new System.Drawing.Size(656, 437);
            this._ElementCoordinatesGridView.TabIndex = 1;
            // 
            // Longitude
            // 
            this.Longitude.HeaderText = "Longitude";
            this.Longitude.Name = "Longitude";
            this.Longitude.ReadOnly = true;
            // 
            // Latitude
            // 
            this.Latitude.HeaderText = "Latitude";
            this.Latitude.Name = "Latitude";
            this.Latitude.ReadOnly = true;
            // 
            // Height
            // 
            this.Height.HeaderText = "Height";
            this.Height.Name = "Height";
            this.Height.ReadOnly = true;
            // 
            // CoordinatesToolStrip
            // 
            this.CoordinatesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.CoordinatesToolStrip.Location = new System.Drawing.Point(0, 0);
            this.CoordinatesToolStrip.Name = "CoordinatesToolStrip";
            this.CoordinatesToolStrip.Size = new System.Drawing.Size(656, 25);
            this.CoordinatesToolStrip.TabIndex = 0;
            this.CoordinatesToolStrip.Text = "toolStrip1";
            // 
            // GeoProps
            // 
            this.GeoProps.Controls.Add(this.button1);
            this.GeoProps.Controls.Add(this.label10);
            this.GeoProps.Controls.Add(this.label12);
            this.GeoProps.Controls.Add(this.ClearCameraPosBtn);
            this.GeoProps.Controls.Add(this.SetCameraPosBtn);
            this.GeoProps.Controls.Add(this.button6);
            this.GeoProps.Controls.Add(this.button3);
            this.GeoProps.Controls.Add(this.SetMaxLod);
            this.GeoProps.Controls.Add(this.SetMinLod);
            this.GeoProps.Location = new System.Drawing.Point(4, 22);
            this.GeoProps.Name = "GeoProps";
            this.GeoProps.Padding = new System.Windows.Forms.Padding(3);
            this.GeoProps.Size = new System.Drawing.Size(656, 462);
            this.GeoProps.TabIndex = 3;
            this.GeoProps.Text = "Camera";
            this.GeoProps.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(351, 9);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "Clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 46);
            this.label10.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(73, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Level of detail";
            this.label10.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 14);
            this.label12.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(82, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Camera position";
            // 
            // ClearCameraPosBtn
            // 
            this.ClearCameraPosBtn.Location = new System.Drawing.Point(225, 9);
            this.ClearCameraPosBtn.Name = "ClearCameraPosBtn";
            this.ClearCameraPosBtn.Size = new System.Drawing.Size(120, 23);
            this.ClearCameraPosBtn.TabIndex = 17;
            this.ClearCameraPosBtn.Text = "Clear";
            this.ClearCameraPosBtn.UseVisualStyleBackColor = true;
            this.ClearCameraPosBtn.Click += new System.EventHandler(this.ClearCameraPosBtn_Click);
            // 
            // SetCameraPosBtn
            // 
            this.SetCameraPosBtn.Location = new System.Drawing.Point(99, 9);
            this.SetCameraPosBtn.Name = "SetCameraPosBtn";
            this.SetCameraPosBtn.Size = new System.Drawing.Size(120, 23);
            this.SetCameraPosBtn.TabIndex = 17;
            this.SetCameraPosBtn.Text = "Set";
            this.SetCameraPosBtn.UseVisualStyleBackColor = true;
            this.SetCameraPosBtn.Click += new System.EventHandler(this.SetCameraPosBtn_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(225, 41);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(120, 23);
            this.button6.TabIndex = 19;
            this.button6.Text = "Clear Max Height";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(225, 70);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(120, 23);
            this.button3.TabIndex = 19;
            this.button3.Text = "Clear Min Height";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // SetMaxLod
            // 
            this.SetMaxLod.Location = new System.Drawing.Point(99, 41);
            this.SetMaxLod.Name = "SetMaxLod";
            this.SetMaxLod.Size = new System.Drawing.Size(120, 23);
            this.SetMaxLod.TabIndex = 18;
            this.SetMaxLod.Text = "Set max height";
            this.SetMaxLod.UseVisualStyleBackColor = true;
            this.SetMaxLod.Visible = false;
            this.SetMaxLod.Click += new System.EventHandler(this.SetMaxLod_Click);
            // 
            // SetMinLod
            // 
            this.SetMinLod.Location = new System.Drawing.Point(99, 70);
            this.SetMinLod.Name = "SetMinLod";
            this.SetMinLod.Size = new System.Drawing.Size(120, 23);
            this.SetMinLod.TabIndex = 18;
            this.SetMinLod.Text = "Set min height";
            this.SetMinLod.UseVisualStyleBackColor = true;
            this.SetMinLod.Visible = false;
            this.SetMinLod.Click += new System.EventHandler(this.SetMinLod_Click);
            // 
            // MeasurementProps
            // 
            this.MeasurementProps.Controls.Add(this._ElementMeasurementGridView);
            this.MeasurementProps.Location = new System.Drawing.Point(4, 22);
            this.MeasurementProps.Margin = new System.Windows.Forms.Padding(0);
            this.MeasurementProps.Name = "MeasurementProps";
            this.MeasurementProps.Size = new System.Drawing.Size(656, 462);
            this.MeasurementProps.TabIndex = 2;
            this.MeasurementProps.Text = "Measurements";
            this.MeasurementProps.UseVisualStyleBackColor = true;
            // 
            // _ElementMeasurementGridView
            // 
            this._ElementMeasurementGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ElementMeasurementGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MeasurementName,
            this.MeasurementType,
            this.MeasurementId});
            this._ElementMeasurementGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ElementMeasurementGridView.Location = new System.Drawing.Point(0, 0);
            this._ElementMeasurementGridView.Name = "_ElementMeasurementGridView";
            this._ElementMeasurementGridView.Size = new System.Drawing.Size(656, 462);
            this._ElementMeasurementGridView.TabIndex = 1;
            // 
            // MeasurementName
            // 
            this.MeasurementName.HeaderText = "MeasurementName";
            this.MeasurementName.MinimumWidth = 150;
            this.MeasurementName.Name = "MeasurementName";
            this.MeasurementName.ReadOnly = true;
            this.MeasurementName.Width = 250;
            // 
            // MeasurementType
            // 
            this.MeasurementType.HeaderText = "MeasurementType";
            this.MeasurementType.Name = "MeasurementType";
            this.MeasurementType.ReadOnly = true;
            this.MeasurementType.Width = 250;
            // 
            // MeasurementId
            // 
            this.MeasurementId.HeaderText = "MeasurementId";
            this.MeasurementId.Name = "MeasurementId";
            this.MeasurementId.Visible = false;
            // 
            // _IsPushing
            // 
            this._IsPushing.Location = new System.Drawing.Point(0, 0);
            this._IsPushing.Name = "_IsPushing";
            this._IsPushing.Size = new System.Drawing.Size(104, 24);
            this._IsPushing.TabIndex = 0;
            // 
            // _ShowChildren
            // 
            this._ShowChildren.Location = new System.Drawing.Point(0, 0);
            this._ShowChildren.Name = "_ShowChildren";
            this._ShowChildren.Size = new System.Drawing.Size(104, 24);
            this._ShowChildren.TabIndex = 0;
            // 
            // TypeLabel
            // 
            this.TypeLabel.Name = "TypeLabel";
            this.TypeLabel.Size = new System.Drawing.Size(69, 22);
            this.TypeLabel.Text = "Type: Vector";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ToolStripAddCoordinate
            // 
            this.ToolStripAddCoordinate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripAddCoordinate.Image = global::Siemens.Energy.Siguard.Engineer.GraphicsService.Properties.Resources.AddCoordinate;
            this.ToolStripAddCoordinate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripAddCoordinate.Name = "ToolStripAddCoordinate";
            this.ToolStripAddCoordinate.Size = new System.Drawing.Size(23, 22);
            this.ToolStripAddCoordinate.Text = "Add Coordinate";
            this.ToolStripAddCoordinate.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.ToolStripAddCoordinate.Click += new System.EventHandler(this.ToolStripAddCoordinate_Click);
            // 
            // toolStripRemoveCoordinate
            // 
            this.toolStripRemoveCoordinate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRemoveCoordinate.Image = global::Siemens.Energy.Siguard.Engineer.GraphicsService.Properties.Resources.DeleteCoordinate;
            this.toolStripRemoveCoordinate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRemoveCoordinate.Name = "toolStripRemoveCoordinate";
            this.toolStripRemoveCoordinate.Size = new System.Drawing.Size(23, 22);
            this.toolStripRemoveCoordinate.Text = "RemoveCoordinate";
            this.toolStripRemoveCoordinate.Click += new System.EventHandler(this.toolStripRemoveCoordinate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // FlyToCoordinate
            // 
            this.FlyToCoordinate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FlyToCoordinate.Image = global::Siemens.Energy.Siguard.Engineer.GraphicsService.Properties.Resources.FlyToCoordnate;
            this.FlyToCoordinate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FlyToCoordinate.Name = "FlyToCoordinate";
            this.FlyToCoordinate.Size = new System.Drawing.Size(23, 22);
            this.FlyToCoordinate.Text = "Fly To Coordinate";
            this.FlyToCoordinate.Click += new System.EventHandler(this.FlyToCoordinate_Click);
            // 
            // ChangeCoordinate
            // 
            this.ChangeCoordinate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ChangeCoordinate.Image = global::Siemens.Energy.Siguard.Engineer.GraphicsService.Properties.Resources.ChangeCoordnate;
            this.ChangeCoordinate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChangeCoordinate.Name = "ChangeCoordinate";
            this.ChangeCoordinate.Size = new System.Drawing.Size(23, 22);
            this.ChangeCoordinate.Text = "Change Coordinate";
            this.ChangeCoordinate.Click += new System.EventHandler(this.ChangeCoordinate_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.ElementLabel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(664, 18);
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
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Element properties";
            // 
            // ElementLabel
            // 
            this.ElementLabel.AutoSize = true;
            this.ElementLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ElementLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ElementLabel.Location = new System.Drawing.Point(121, 2);
            this.ElementLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.ElementLabel.Name = "ElementLabel";
            this.ElementLabel.Size = new System.Drawing.Size(120, 13);
            this.ElementLabel.TabIndex = 1;
            this.ElementLabel.Text = "<Selected Element>";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PropertiesTab, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(664, 506);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // PropertiesTab
            // 
            this.PropertiesTab.Controls.Add(this.GeoGeneralProps);
            this.PropertiesTab.Controls.Add(this.GeoCoordinates);
            this.PropertiesTab.Controls.Add(this.GeoProps);
            this.PropertiesTab.Controls.Add(this.MeasurementProps);
            this.PropertiesTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertiesTab.Location = new System.Drawing.Point(0, 18);
            this.PropertiesTab.Margin = new System.Windows.Forms.Padding(0);
            this.PropertiesTab.Name = "PropertiesTab";
            this.PropertiesTab.SelectedIndex = 0;
            this.PropertiesTab.Size = new System.Drawing.Size(664, 488);
            this.PropertiesTab.TabIndex = 4;
            // 
            // GeoItemPropertiesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GeoItemPropertiesView";
            this.Size = new System.Drawing.Size(664, 506);
            this.GeoGeneralProps.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.GeoCoordinates.ResumeLayout(false);
            this.GeoCoordinates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ElementCoordinatesGridView)).EndInit();
            this.GeoProps.ResumeLayout(false);
            this.GeoProps.PerformLayout();
            this.MeasurementProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ElementMeasurementGridView)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.PropertiesTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl PropertiesTab;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabPage GeoGeneralProps;
        private System.Windows.Forms.TabPage GeoCoordinates;
        private System.Windows.Forms.TabPage MeasurementProps;
        private System.Windows.Forms.Label ElementLabel;
        private System.Windows.Forms.DataGridView _ElementMeasurementGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox _internalName;
        private System.Windows.Forms.CheckBox _ShowChildren;
        private System.Windows.Forms.CheckBox _IsPushing;
        private System.Windows.Forms.TextBox _displayName;
        private System.Windows.Forms.TextBox _description;
        private System.Windows.Forms.DataGridView _ElementCoordinatesGridView;
        private System.Windows.Forms.ToolStrip CoordinatesToolStrip;
        private System.Windows.Forms.ToolStripButton ToolStripAddCoordinate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripRemoveCoordinate;
        private System.Windows.Forms.ToolStripButton FlyToCoordinate;
        private System.Windows.Forms.ToolStripButton ChangeCoordinate;
        private System.Windows.Forms.TabPage GeoProps;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button SetCameraPosBtn;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button SetMinLod;
        private System.Windows.Forms.Button ClearCameraPosBtn;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button SetMaxLod;
        private System.Windows.Forms.ToolStripLabel TypeLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Longitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn Latitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn Height;
        private System.Windows.Forms.DataGridViewTextBoxColumn MeasurementName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MeasurementType;
        private System.Windows.Forms.DataGridViewTextBoxColumn MeasurementId;
    }
}
