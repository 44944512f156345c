namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    partial class ApplicationDetails4PSRs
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
                if (null != _presenter)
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
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanelPSR = new System.Windows.Forms.TableLayoutPanel();
            this.lblOutputs = new System.Windows.Forms.Label();
            this.dgvOutputs = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Archive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRow3 = new System.Windows.Forms.Panel();
            this.cbOnePhase = new System.Windows.Forms.CheckBox();
            this.dgvInput = new System.Windows.Forms.DataGridView();
            this.Inputs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Voltage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Current = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblInputs = new System.Windows.Forms.Label();
            this.dgvThresholds = new System.Windows.Forms.DataGridView();
            this.panelRow4 = new System.Windows.Forms.Panel();
            this.noOfSamplesModes = new System.Windows.Forms.MaskedTextBox();
            this.lblModes = new System.Windows.Forms.Label();
            this.lblNoOfSamples2 = new System.Windows.Forms.Label();
            this.lblRepRate = new System.Windows.Forms.Label();
            this.repRateModes = new System.Windows.Forms.TextBox();
            this.panelRow5 = new System.Windows.Forms.Panel();
            this.dgvModes = new System.Windows.Forms.DataGridView();
            this.Name2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fYN = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEventsNew = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panelVorspann = new System.Windows.Forms.Panel();
            this.lblThreholds = new System.Windows.Forms.Label();
            this.tbNominal = new System.Windows.Forms.TextBox();
            this.panelRow2 = new System.Windows.Forms.Panel();
            this.cbOutputArchive = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbNameOfOutputSignal = new System.Windows.Forms.TextBox();
            this.tbName_4_ALL_PSR = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblJobMode = new System.Windows.Forms.Label();
            this.cbISD4Job = new System.Windows.Forms.CheckBox();
            this.cbJobActive = new System.Windows.Forms.CheckBox();
            this.lblJobName = new System.Windows.Forms.Label();
            this.TBnameJob = new System.Windows.Forms.TextBox();
            this.radioBtnPhaseAngle = new System.Windows.Forms.RadioButton();
            this.radioBtnActivePower = new System.Windows.Forms.RadioButton();
            this.cbISD4PSR = new System.Windows.Forms.CheckBox();
            this.cbPSRaktiv = new System.Windows.Forms.CheckBox();
            this.LNamePSR = new System.Windows.Forms.Label();
            this.TBnamePSR = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Threshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tableLayoutPanelPSR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputs)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelRow3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvThresholds)).BeginInit();
            this.panelRow4.SuspendLayout();
            this.panelRow5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvModes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEventsNew)).BeginInit();
            this.panelVorspann.SuspendLayout();
            this.panelRow2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelPSR
            // 
            this.tableLayoutPanelPSR.AutoScroll = true;
            this.tableLayoutPanelPSR.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.tableLayoutPanelPSR.AutoScrollMinSize = new System.Drawing.Size(10, 10);
            this.tableLayoutPanelPSR.AutoSize = true;
            this.tableLayoutPanelPSR.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelPSR.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanelPSR.ColumnCount = 3;
            this.tableLayoutPanelPSR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tableLayoutPanelPSR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanelPSR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanelPSR.Controls.Add(this.lblOutputs, 0, 6);
            this.tableLayoutPanelPSR.Controls.Add(this.dgvOutputs, 0, 7);
            this.tableLayoutPanelPSR.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanelPSR.Controls.Add(this.panelRow3, 0, 3);
            this.tableLayoutPanelPSR.Controls.Add(this.dgvThresholds, 1, 2);
            this.tableLayoutPanelPSR.Controls.Add(this.panelRow4, 0, 4);
            this.tableLayoutPanelPSR.Controls.Add(this.panelRow5, 0, 5);
            this.tableLayoutPanelPSR.Controls.Add(this.dgvEventsNew, 2, 2);
            this.tableLayoutPanelPSR.Controls.Add(this.panelVorspann, 1, 1);
            this.tableLayoutPanelPSR.Controls.Add(this.panelRow2, 0, 2);
            this.tableLayoutPanelPSR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPSR.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelPSR.Name = "tableLayoutPanelPSR";
            this.tableLayoutPanelPSR.RowCount = 8;
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPSR.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPSR.Size = new System.Drawing.Size(669, 650);
            this.tableLayoutPanelPSR.TabIndex = 4;
            this.tableLayoutPanelPSR.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // lblOutputs
            // 
            this.lblOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOutputs.AutoSize = true;
            this.lblOutputs.BackColor = System.Drawing.SystemColors.Control;
            this.lblOutputs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutputs.Location = new System.Drawing.Point(4, 483);
            this.lblOutputs.Name = "lblOutputs";
            this.lblOutputs.Size = new System.Drawing.Size(215, 13);
            this.lblOutputs.TabIndex = 21;
            this.lblOutputs.Text = "Outputs";
            this.lblOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvOutputs
            // 
            this.dgvOutputs.AllowDrop = true;
            this.dgvOutputs.AllowUserToAddRows = false;
            this.dgvOutputs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.Archive,
            this.ID});
            this.tableLayoutPanelPSR.SetColumnSpan(this.dgvOutputs, 3);
            this.dgvOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOutputs.Location = new System.Drawing.Point(4, 500);
            this.dgvOutputs.Name = "dgvOutputs";
            this.dgvOutputs.Size = new System.Drawing.Size(661, 146);
            this.dgvOutputs.TabIndex = 17;
            this.dgvOutputs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvOutputs_CellValueChanged);
            this.dgvOutputs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvOutputs_CellMouseClick);
            this.dgvOutputs.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.dgvOutputs_HelpRequested);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Mode";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 59;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Type";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 56;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 60;
            // 
            // Archive
            // 
            this.Archive.DividerWidth = 5;
            this.Archive.HeaderText = "Archive";
            this.Archive.Name = "Archive";
            this.Archive.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Archive.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Archive.ToolTipText = "no tooltip text available";
            this.Archive.Width = 73;
            // 
            // ID
            // 
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            this.ID.Width = 43;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.tableLayoutPanelPSR.SetColumnSpan(this.flowLayoutPanel1, 3);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(667, 18);
            this.flowLayoutPanel1.TabIndex = 3;
            this.flowLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanel1_Paint);
            this.flowLayoutPanel1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.flowLayoutPanel1_HelpRequested);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(219, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Application Power Swing Recognition";
            // 
            // panelRow3
            // 
            this.panelRow3.AutoScroll = true;
            this.panelRow3.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.panelRow3.AutoScrollMinSize = new System.Drawing.Size(10, 10);
            this.panelRow3.AutoSize = true;
            this.panelRow3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelPSR.SetColumnSpan(this.panelRow3, 3);
            this.panelRow3.Controls.Add(this.cbOnePhase);
            this.panelRow3.Controls.Add(this.dgvInput);
            this.panelRow3.Controls.Add(this.lblInputs);
            this.panelRow3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRow3.Location = new System.Drawing.Point(4, 193);
            this.panelRow3.Name = "panelRow3";
            this.panelRow3.Size = new System.Drawing.Size(661, 144);
            this.panelRow3.TabIndex = 5;
            this.panelRow3.TabStop = true;
            this.panelRow3.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLower_Paint);
            // 
            // cbOnePhase
            // 
            this.cbOnePhase.AutoSize = true;
            this.cbOnePhase.Location = new System.Drawing.Point(66, 12);
            this.cbOnePhase.Name = "cbOnePhase";
            this.cbOnePhase.Size = new System.Drawing.Size(107, 17);
            this.cbOnePhase.TabIndex = 14;
            this.cbOnePhase.Text = "Only  one  Phase";
            this.cbOnePhase.UseVisualStyleBackColor = true;
            this.cbOnePhase.CheckStateChanged += new System.EventHandler(this.cbOnePhase_CheckStateChanged);
            // 
            // dgvInput
            // 
            this.dgvInput.AllowDrop = true;
            this.dgvInput.AllowUserToAddRows = false;
            this.dgvInput.AllowUserToDeleteRows = false;
            this.dgvInput.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvInput.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInput.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Inputs,
            this.Voltage,
            this.Current});
            this.dgvInput.Location = new System.Drawing.Point(6, 35);
            this.dgvInput.Name = "dgvInput";
            this.dgvInput.Size = new System.Drawing.Size(622, 97);
            this.dgvInput.TabIndex = 15;
            this.dgvInput.TabStop = false;
            this.dgvInput.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvInput_UserAddedRow);
            this.dgvInput.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvInput_UserDeletedRow);
            this.dgvInput.DragOver += new System.Windows.Forms.DragEventHandler(this.dgvInput_DragOver);
            this.dgvInput.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgvInput_DragEnter);
            this.dgvInput.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvInput_DragDrop);
            // 
            // Inputs
            // 
            this.Inputs.HeaderText = "Inputs";
            this.Inputs.Name = "Inputs";
            this.Inputs.ReadOnly = true;
            this.Inputs.Width = 61;
            // 
            // Voltage
            // 
            this.Voltage.HeaderText = "Voltage 1";
            this.Voltage.Name = "Voltage";
            this.Voltage.ReadOnly = true;
            this.Voltage.Width = 77;
            // 
            // Current
            // 
            this.Current.HeaderText = "Current";
            this.Current.Name = "Current";
            this.Current.ReadOnly = true;
            this.Current.Width = 66;
            // 
            // lblInputs
            // 
            this.lblInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInputs.AutoSize = true;
            this.lblInputs.BackColor = System.Drawing.SystemColors.Control;
            this.lblInputs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInputs.Location = new System.Drawing.Point(7, 13);
            this.lblInputs.Name = "lblInputs";
            this.lblInputs.Size = new System.Drawing.Size(42, 13);
            this.lblInputs.TabIndex = 32;
            this.lblInputs.Text = "Inputs";
            this.lblInputs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvThresholds
            // 
            this.dgvThresholds.AllowDrop = true;
            this.dgvThresholds.AllowUserToAddRows = false;
            this.dgvThresholds.AllowUserToDeleteRows = false;
            this.dgvThresholds.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvThresholds.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvThresholds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvThresholds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Threshold,
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewCheckBoxColumn1});
            this.dgvThresholds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvThresholds.Location = new System.Drawing.Point(226, 49);
            this.dgvThresholds.Name = "dgvThresholds";
            this.dgvThresholds.Size = new System.Drawing.Size(215, 137);
            this.dgvThresholds.TabIndex = 12;
            this.dgvThresholds.TabStop = false;
            this.dgvThresholds.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvThresholds_CellValueChanged);
            // 
            // panelRow4
            // 
            this.tableLayoutPanelPSR.SetColumnSpan(this.panelRow4, 3);
            this.panelRow4.Controls.Add(this.noOfSamplesModes);
            this.panelRow4.Controls.Add(this.lblModes);
            this.panelRow4.Controls.Add(this.lblNoOfSamples2);
            this.panelRow4.Controls.Add(this.lblRepRate);
            this.panelRow4.Controls.Add(this.repRateModes);
            this.panelRow4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRow4.Location = new System.Drawing.Point(4, 344);
            this.panelRow4.Name = "panelRow4";
            this.panelRow4.Size = new System.Drawing.Size(661, 14);
            this.panelRow4.TabIndex = 7;
            // 
            // noOfSamplesModes
            // 
            this.noOfSamplesModes.Location = new System.Drawing.Point(560, 1);
            this.noOfSamplesModes.Mask = "0000";
            this.noOfSamplesModes.Name = "noOfSamplesModes";
            this.noOfSamplesModes.Size = new System.Drawing.Size(42, 20);
            this.noOfSamplesModes.TabIndex = 34;
            this.noOfSamplesModes.Tag = "No of Samples";
            this.noOfSamplesModes.Visible = false;
            this.noOfSamplesModes.Leave += new System.EventHandler(this.noOfSamplesModes_Leave);
            // 
            // lblModes
            // 
            this.lblModes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblModes.AutoSize = true;
            this.lblModes.BackColor = System.Drawing.SystemColors.Control;
            this.lblModes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModes.Location = new System.Drawing.Point(7, 0);
            this.lblModes.Name = "lblModes";
            this.lblModes.Size = new System.Drawing.Size(44, 13);
            this.lblModes.TabIndex = 36;
            this.lblModes.Text = "Modes";
            this.lblModes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNoOfSamples2
            // 
            this.lblNoOfSamples2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNoOfSamples2.AutoSize = true;
            this.lblNoOfSamples2.BackColor = System.Drawing.SystemColors.Control;
            this.lblNoOfSamples2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoOfSamples2.Location = new System.Drawing.Point(423, 3);
            this.lblNoOfSamples2.Name = "lblNoOfSamples2";
            this.lblNoOfSamples2.Size = new System.Drawing.Size(116, 13);
            this.lblNoOfSamples2.TabIndex = 35;
            this.lblNoOfSamples2.Text = "Number of Samples";
            this.lblNoOfSamples2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNoOfSamples2.Visible = false;
            // 
            // lblRepRate
            // 
            this.lblRepRate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRepRate.AutoSize = true;
            this.lblRepRate.BackColor = System.Drawing.SystemColors.Control;
            this.lblRepRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRepRate.Location = new System.Drawing.Point(206, 0);
            this.lblRepRate.Name = "lblRepRate";
            this.lblRepRate.Size = new System.Drawing.Size(65, 13);
            this.lblRepRate.TabIndex = 22;
            this.lblRepRate.Text = "Rep. Rate";
            this.lblRepRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRepRate.Visible = false;
            // 
            // repRateModes
            // 
            this.repRateModes.Location = new System.Drawing.Point(311, 0);
            this.repRateModes.Name = "repRateModes";
            this.repRateModes.Size = new System.Drawing.Size(28, 20);
            this.repRateModes.TabIndex = 34;
            this.repRateModes.Tag = "";
            this.repRateModes.Visible = false;
            this.repRateModes.Leave += new System.EventHandler(this.repRateModes_Leave);
            // 
            // panelRow5
            // 
            this.tableLayoutPanelPSR.SetColumnSpan(this.panelRow5, 3);
            this.panelRow5.Controls.Add(this.dgvModes);
            this.panelRow5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRow5.Location = new System.Drawing.Point(4, 365);
            this.panelRow5.Name = "panelRow5";
            this.panelRow5.Size = new System.Drawing.Size(661, 114);
            this.panelRow5.TabIndex = 8;
            // 
            // dgvModes
            // 
            this.dgvModes.AllowDrop = true;
            this.dgvModes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvModes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Name2,
            this.fYN,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.refID});
            // Set after the columns: Mono sizes the new row's missing cells otherwise.
            this.dgvModes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvModes.Location = new System.Drawing.Point(0, 0);
            this.dgvModes.Name = "dgvModes";
            this.dgvModes.Size = new System.Drawing.Size(661, 114);
            this.dgvModes.TabIndex = 16;
            this.dgvModes.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvModes_CellValueChanged);
            this.dgvModes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvModes_MouseDown);
            this.dgvModes.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvModes_CellMouseClick);
            this.dgvModes.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvModes_UserAddedRow);
            this.dgvModes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvModes_CellDoubleClick_1);
            this.dgvModes.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvModes_UserDeletedRow);
            this.dgvModes.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvModes_RowsAdded);
            this.dgvModes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgvModes_MouseUp);
            this.dgvModes.SelectionChanged += new System.EventHandler(this.dgvModes_SelectionChanged);
            // 
            // Name2
            // 
            this.Name2.HeaderText = "Name";
            this.Name2.Name = "Name2";
            this.Name2.Width = 60;
            // 
            // fYN
            // 
            this.fYN.HeaderText = "Frequency band";
            this.fYN.Name = "fYN";
            this.fYN.Width = 81;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Minimum frequency";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 113;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "Maximum frequency";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Width = 115;
            // 
            // refID
            // 
            this.refID.HeaderText = "ID";
            this.refID.Name = "refID";
            this.refID.ReadOnly = true;
            this.refID.Visible = false;
            this.refID.Width = 43;
            // 
            // dgvEventsNew
            // 
            this.dgvEventsNew.AllowDrop = true;
            this.dgvEventsNew.AllowUserToAddRows = false;
            this.dgvEventsNew.AllowUserToDeleteRows = false;
            this.dgvEventsNew.AllowUserToOrderColumns = true;
            this.dgvEventsNew.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvEventsNew.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvEventsNew.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvEventsNew.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewCheckBoxColumn2});
            this.dgvEventsNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEventsNew.Location = new System.Drawing.Point(448, 49);
            this.dgvEventsNew.Name = "dgvEventsNew";
            this.dgvEventsNew.Size = new System.Drawing.Size(217, 137);
            this.dgvEventsNew.TabIndex = 13;
            this.dgvEventsNew.TabStop = false;
            this.dgvEventsNew.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEventsNew_CellValueChanged);
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.HeaderText = "Event";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.Width = 60;
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.DividerWidth = 5;
            this.dataGridViewCheckBoxColumn2.HeaderText = "Active";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewCheckBoxColumn2.ToolTipText = "no tooltip text available";
            this.dataGridViewCheckBoxColumn2.Width = 67;
            // 
            // panelVorspann
            // 
            this.tableLayoutPanelPSR.SetColumnSpan(this.panelVorspann, 2);
            this.panelVorspann.Controls.Add(this.lblThreholds);
            this.panelVorspann.Controls.Add(this.tbNominal);
            this.panelVorspann.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVorspann.Location = new System.Drawing.Point(226, 23);
            this.panelVorspann.Name = "panelVorspann";
            this.panelVorspann.Size = new System.Drawing.Size(439, 19);
            this.panelVorspann.TabIndex = 41;
            // 
            // lblThreholds
            // 
            this.lblThreholds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblThreholds.AutoSize = true;
            this.lblThreholds.BackColor = System.Drawing.SystemColors.Control;
            this.lblThreholds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThreholds.Location = new System.Drawing.Point(3, 0);
            this.lblThreholds.Name = "lblThreholds";
            this.lblThreholds.Size = new System.Drawing.Size(177, 13);
            this.lblThreholds.TabIndex = 37;
            this.lblThreholds.Text = "Thresholds / Events,  nominal";
            this.lblThreholds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNominal
            // 
            this.tbNominal.Location = new System.Drawing.Point(222, -3);
            this.tbNominal.Name = "tbNominal";
            this.tbNominal.Size = new System.Drawing.Size(70, 20);
            this.tbNominal.TabIndex = 12;
            this.tbNominal.TabStop = false;
            this.tbNominal.Tag = "";
            this.tbNominal.TextChanged += new System.EventHandler(this.tbNominal_TextChanged);
            this.tbNominal.Leave += new System.EventHandler(this.tbNominal_Leave);
            // 
            // panelRow2
            // 
            this.panelRow2.AutoScroll = true;
            this.panelRow2.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.panelRow2.AutoScrollMinSize = new System.Drawing.Size(10, 10);
            this.panelRow2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelRow2.Controls.Add(this.cbOutputArchive);
            this.panelRow2.Controls.Add(this.label3);
            this.panelRow2.Controls.Add(this.tbNameOfOutputSignal);
            this.panelRow2.Controls.Add(this.tbName_4_ALL_PSR);
            this.panelRow2.Controls.Add(this.label2);
            this.panelRow2.Controls.Add(this.lblJobMode);
            this.panelRow2.Controls.Add(this.cbISD4Job);
            this.panelRow2.Controls.Add(this.cbJobActive);
            this.panelRow2.Controls.Add(this.lblJobName);
            this.panelRow2.Controls.Add(this.TBnameJob);
            this.panelRow2.Controls.Add(this.radioBtnPhaseAngle);
            this.panelRow2.Controls.Add(this.radioBtnActivePower);
            this.panelRow2.Controls.Add(this.cbISD4PSR);
            this.panelRow2.Controls.Add(this.cbPSRaktiv);
            this.panelRow2.Controls.Add(this.LNamePSR);
            this.panelRow2.Controls.Add(this.TBnamePSR);
            this.panelRow2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRow2.Location = new System.Drawing.Point(4, 49);
            this.panelRow2.Name = "panelRow2";
            this.panelRow2.Size = new System.Drawing.Size(215, 137);
            this.panelRow2.TabIndex = 6;
            this.panelRow2.TabStop = true;
            this.panelRow2.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.panelUpper_HelpRequested);
            // 
            // cbOutputArchive
            // 
            this.cbOutputArchive.AutoSize = true;
            this.cbOutputArchive.Location = new System.Drawing.Point(219, 104);
            this.cbOutputArchive.Name = "cbOutputArchive";
            this.cbOutputArchive.Size = new System.Drawing.Size(62, 17);
            this.cbOutputArchive.TabIndex = 11;
            this.cbOutputArchive.Text = "Archive";
            this.cbOutputArchive.UseVisualStyleBackColor = true;
            this.cbOutputArchive.CheckedChanged += new System.EventHandler(this.cbOutputArchive_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Output signal";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // tbNameOfOutputSignal
            // 
            this.tbNameOfOutputSignal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbNameOfOutputSignal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbNameOfOutputSignal.Location = new System.Drawing.Point(97, 103);
            this.tbNameOfOutputSignal.Name = "tbNameOfOutputSignal";
            this.tbNameOfOutputSignal.Size = new System.Drawing.Size(112, 20);
            this.tbNameOfOutputSignal.TabIndex = 10;
            this.tbNameOfOutputSignal.TextChanged += new System.EventHandler(this.tbNameOfOutputSignal_TextChanged);
            this.tbNameOfOutputSignal.Leave += new System.EventHandler(this.tbNameOfOutputSignal_Leave);
            // 
            // tbName_4_ALL_PSR
            // 
            this.tbName_4_ALL_PSR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbName_4_ALL_PSR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbName_4_ALL_PSR.Location = new System.Drawing.Point(96, 7);
            this.tbName_4_ALL_PSR.Name = "tbName_4_ALL_PSR";
            this.tbName_4_ALL_PSR.Size = new System.Drawing.Size(93, 20);
            this.tbName_4_ALL_PSR.TabIndex = 1;
            this.tbName_4_ALL_PSR.TextChanged += new System.EventHandler(this.tbName_4_ALL_PSR_TextChanged);
            this.tbName_4_ALL_PSR.Leave += new System.EventHandler(this.tbName_4_ALL_PSR_Leave);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(7, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "Name (for all)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblJobMode
            // 
            this.lblJobMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblJobMode.AutoSize = true;
            this.lblJobMode.BackColor = System.Drawing.SystemColors.Control;
            this.lblJobMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJobMode.Location = new System.Drawing.Point(7, 84);
            this.lblJobMode.Name = "lblJobMode";
            this.lblJobMode.Size = new System.Drawing.Size(62, 13);
            this.lblJobMode.TabIndex = 25;
            this.lblJobMode.Text = "Job Mode";
            this.lblJobMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblJobMode.Click += new System.EventHandler(this.lblJobMode_Click);
            // 
            // cbISD4Job
            // 
            this.cbISD4Job.AutoSize = true;
            this.cbISD4Job.Location = new System.Drawing.Point(250, 61);
            this.cbISD4Job.Name = "cbISD4Job";
            this.cbISD4Job.Size = new System.Drawing.Size(44, 17);
            this.cbISD4Job.TabIndex = 7;
            this.cbISD4Job.Text = "ISD";
            this.cbISD4Job.UseVisualStyleBackColor = true;
            this.cbISD4Job.CheckedChanged += new System.EventHandler(this.cbISD4Job_CheckedChanged);
            // 
            // cbJobActive
            // 
            this.cbJobActive.AutoSize = true;
            this.cbJobActive.Location = new System.Drawing.Point(190, 61);
            this.cbJobActive.Name = "cbJobActive";
            this.cbJobActive.Size = new System.Drawing.Size(56, 17);
            this.cbJobActive.TabIndex = 6;
            this.cbJobActive.Text = "Active";
            this.cbJobActive.UseVisualStyleBackColor = true;
            this.cbJobActive.CheckedChanged += new System.EventHandler(this.cbJobActive_CheckedChanged);
            // 
            // lblJobName
            // 
            this.lblJobName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblJobName.AutoSize = true;
            this.lblJobName.BackColor = System.Drawing.SystemColors.Control;
            this.lblJobName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJobName.Location = new System.Drawing.Point(7, 62);
            this.lblJobName.Name = "lblJobName";
            this.lblJobName.Size = new System.Drawing.Size(63, 13);
            this.lblJobName.TabIndex = 22;
            this.lblJobName.Text = "Job Name";
            this.lblJobName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TBnameJob
            // 
            this.TBnameJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.TBnameJob.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBnameJob.Location = new System.Drawing.Point(77, 59);
            this.TBnameJob.Name = "TBnameJob";
            this.TBnameJob.Size = new System.Drawing.Size(112, 20);
            this.TBnameJob.TabIndex = 5;
            this.TBnameJob.TextChanged += new System.EventHandler(this.TBnameJob_TextChanged);
            this.TBnameJob.Leave += new System.EventHandler(this.TBnameJob_Leave);
            // 
            // radioBtnPhaseAngle
            // 
            this.radioBtnPhaseAngle.AutoSize = true;
            this.radioBtnPhaseAngle.Checked = true;
            this.radioBtnPhaseAngle.Location = new System.Drawing.Point(170, 83);
            this.radioBtnPhaseAngle.Name = "radioBtnPhaseAngle";
            this.radioBtnPhaseAngle.Size = new System.Drawing.Size(85, 17);
            this.radioBtnPhaseAngle.TabIndex = 9;
            this.radioBtnPhaseAngle.TabStop = true;
            this.radioBtnPhaseAngle.Text = "Phase Angle";
            this.radioBtnPhaseAngle.UseVisualStyleBackColor = true;
            this.radioBtnPhaseAngle.CheckedChanged += new System.EventHandler(this.radioBtnPhaseAngle_CheckedChanged);
            // 
            // radioBtnActivePower
            // 
            this.radioBtnActivePower.AutoSize = true;
            this.radioBtnActivePower.Location = new System.Drawing.Point(76, 83);
            this.radioBtnActivePower.Name = "radioBtnActivePower";
            this.radioBtnActivePower.Size = new System.Drawing.Size(88, 17);
            this.radioBtnActivePower.TabIndex = 8;
            this.radioBtnActivePower.TabStop = true;
            this.radioBtnActivePower.Text = "Active Power";
            this.radioBtnActivePower.UseVisualStyleBackColor = true;
            this.radioBtnActivePower.CheckedChanged += new System.EventHandler(this.radioBtnActivePower_CheckedChanged);
            // 
            // cbISD4PSR
            // 
            this.cbISD4PSR.AutoSize = true;
            this.cbISD4PSR.Location = new System.Drawing.Point(250, 35);
            this.cbISD4PSR.Name = "cbISD4PSR";
            this.cbISD4PSR.Size = new System.Drawing.Size(44, 17);
            this.cbISD4PSR.TabIndex = 4;
            this.cbISD4PSR.Text = "ISD";
            this.cbISD4PSR.UseVisualStyleBackColor = true;
            this.cbISD4PSR.CheckedChanged += new System.EventHandler(this.cbISD4PSR_CheckedChanged);
            // 
            // cbPSRaktiv
            // 
            this.cbPSRaktiv.AutoSize = true;
            this.cbPSRaktiv.Location = new System.Drawing.Point(190, 35);
            this.cbPSRaktiv.Name = "cbPSRaktiv";
            this.cbPSRaktiv.Size = new System.Drawing.Size(56, 17);
            this.cbPSRaktiv.TabIndex = 3;
            this.cbPSRaktiv.Text = "Active";
            this.cbPSRaktiv.UseVisualStyleBackColor = true;
            this.cbPSRaktiv.CheckedChanged += new System.EventHandler(this.cbPSRaktiv_CheckedChanged);
            // 
            // LNamePSR
            // 
            this.LNamePSR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LNamePSR.AutoSize = true;
            this.LNamePSR.BackColor = System.Drawing.SystemColors.Control;
            this.LNamePSR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LNamePSR.Location = new System.Drawing.Point(7, 34);
            this.LNamePSR.Name = "LNamePSR";
            this.LNamePSR.Size = new System.Drawing.Size(68, 13);
            this.LNamePSR.TabIndex = 16;
            this.LNamePSR.Text = "PSR Name";
            this.LNamePSR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TBnamePSR
            // 
            this.TBnamePSR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.TBnamePSR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBnamePSR.Location = new System.Drawing.Point(77, 31);
            this.TBnamePSR.Name = "TBnamePSR";
            this.TBnamePSR.Size = new System.Drawing.Size(112, 20);
            this.TBnamePSR.TabIndex = 2;
            this.TBnamePSR.TextChanged += new System.EventHandler(this.TBnamePSR_TextChanged);
            this.TBnamePSR.Leave += new System.EventHandler(this.TBnamePSR_Leave);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(116, 26);
            this.contextMenuStrip1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.contextMenuStrip1_MouseClick);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.deleteToolStripMenuItem.Text = "delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // Threshold
            // 
            this.Threshold.HeaderText = "Threshold ";
            this.Threshold.Name = "Threshold";
            this.Threshold.ReadOnly = true;
            this.Threshold.Width = 82;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.HeaderText = "Value";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.Width = 59;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DividerWidth = 5;
            this.dataGridViewCheckBoxColumn1.HeaderText = "Active";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewCheckBoxColumn1.ToolTipText = "no tooltip text available";
            this.dataGridViewCheckBoxColumn1.Width = 67;
            // 
            // ApplicationDetails4PSRs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanelPSR);
            this.Name = "ApplicationDetails4PSRs";
            this.Size = new System.Drawing.Size(669, 650);
            this.Load += new System.EventHandler(this.ApplicatonDetails_Load);
            this.tableLayoutPanelPSR.ResumeLayout(false);
            this.tableLayoutPanelPSR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputs)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelRow3.ResumeLayout(false);
            this.panelRow3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvThresholds)).EndInit();
            this.panelRow4.ResumeLayout(false);
            this.panelRow4.PerformLayout();
            this.panelRow5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvModes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEventsNew)).EndInit();
            this.panelVorspann.ResumeLayout(false);
            this.panelVorspann.PerformLayout();
            this.panelRow2.ResumeLayout(false);
            this.panelRow2.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPSR;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelRow3;
        private System.Windows.Forms.Panel panelRow2;
        private System.Windows.Forms.CheckBox cbISD4PSR;
        private System.Windows.Forms.CheckBox cbPSRaktiv;
        private System.Windows.Forms.Label LNamePSR;
        private System.Windows.Forms.TextBox TBnamePSR;
        private System.Windows.Forms.RadioButton radioBtnPhaseAngle;
        private System.Windows.Forms.RadioButton radioBtnActivePower;
        private System.Windows.Forms.DataGridView dgvInput;
        private System.Windows.Forms.Label lblRepRate;
        private System.Windows.Forms.Label lblOutputs;
        private System.Windows.Forms.DataGridView dgvOutputs;
        private System.Windows.Forms.CheckBox cbISD4Job;
        private System.Windows.Forms.CheckBox cbJobActive;
        private System.Windows.Forms.Label lblJobName;
        private System.Windows.Forms.TextBox TBnameJob;
        private System.Windows.Forms.DataGridView dgvModes;
        private System.Windows.Forms.Label lblJobMode;
        private System.Windows.Forms.Label lblInputs;
        private System.Windows.Forms.TextBox repRateModes;
        private System.Windows.Forms.Label lblNoOfSamples2;
        private System.Windows.Forms.MaskedTextBox noOfSamplesModes;
        private System.Windows.Forms.Label lblThreholds;
        private System.Windows.Forms.DataGridView dgvThresholds;
        private System.Windows.Forms.TextBox tbNominal;
        private System.Windows.Forms.Label lblModes;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.CheckBox cbOnePhase;
        private System.Windows.Forms.DataGridViewTextBoxColumn Inputs;
        private System.Windows.Forms.DataGridViewTextBoxColumn Voltage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Current;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Panel panelRow4;
        private System.Windows.Forms.Panel panelRow5;
        private System.Windows.Forms.DataGridView dgvEventsNew;
        private System.Windows.Forms.Panel panelVorspann;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Archive;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Name2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn fYN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn refID;
        private System.Windows.Forms.TextBox tbName_4_ALL_PSR;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbNameOfOutputSignal;
        private System.Windows.Forms.CheckBox cbOutputArchive;
        private System.Windows.Forms.DataGridViewTextBoxColumn Threshold;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
    }
}
