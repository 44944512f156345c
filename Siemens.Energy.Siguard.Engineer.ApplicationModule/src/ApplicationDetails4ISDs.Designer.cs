namespace Siemens.Energy.Siguard.Engineer.ApplicationModule {
    partial class ApplicationDetails4ISDs {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4ISDsUpper;
        private System.Windows.Forms.Panel panel4ISDsMiddle;
        private System.Windows.Forms.CheckBox cbISDaktiv;
        private System.Windows.Forms.TextBox TBNameISD;
        private System.Windows.Forms.Label LName;
        private System.Windows.Forms.Label Ltimeconstant;
        private System.Windows.Forms.CheckBox cbStaticWarning;
        private System.Windows.Forms.Label LWarning;
        private System.Windows.Forms.Label LError;
        private System.Windows.Forms.TextBox tbTimeDynamic;
        private System.Windows.Forms.TextBox tbTimeStatic;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.TextBox tbHigh1Static;
        private System.Windows.Forms.TextBox tbHigh2Static;
        private System.Windows.Forms.TextBox tbHigh1Dynamic;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
		        if (_presenter != null)
			        _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4ISDsMiddle = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Site2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFrequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChangeOfFrequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4ISDsUpper = new System.Windows.Forms.Panel();
            this.cbDynamicActive = new System.Windows.Forms.CheckBox();
            this.cbStaticActive = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbName4ALL_ISDs = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbID = new System.Windows.Forms.TextBox();
            this.cbISDaktiv = new System.Windows.Forms.CheckBox();
            this.LName = new System.Windows.Forms.Label();
            this.tbTimeDynamic = new System.Windows.Forms.TextBox();
            this.TBNameISD = new System.Windows.Forms.TextBox();
            this.tbTimeStatic = new System.Windows.Forms.TextBox();
            this.Ltimeconstant = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbHigh1Dynamic = new System.Windows.Forms.TextBox();
            this.tbHigh1Static = new System.Windows.Forms.TextBox();
            this.tbHigh2Static = new System.Windows.Forms.TextBox();
            this.cbStaticWarning = new System.Windows.Forms.CheckBox();
            this.LError = new System.Windows.Forms.Label();
            this.LWarning = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4ISDsMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel4ISDsUpper.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel4ISDsMiddle, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4ISDsUpper, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 214F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(669, 611);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // panel4ISDsMiddle
            // 
            this.panel4ISDsMiddle.Controls.Add(this.dataGridView1);
            this.panel4ISDsMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4ISDsMiddle.Location = new System.Drawing.Point(4, 238);
            this.panel4ISDsMiddle.Name = "panel4ISDsMiddle";
            this.panel4ISDsMiddle.Size = new System.Drawing.Size(661, 360);
            this.panel4ISDsMiddle.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Site2,
            this.colFrequency,
            this.colChangeOfFrequency,
            this.Active});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Size = new System.Drawing.Size(661, 360);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_UserDeletedRow);
            this.dataGridView1.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridView1DragOver);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragEnter);
            this.dataGridView1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.dataGridView1_HelpRequested);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // Site2
            // 
            this.Site2.HeaderText = "Site";
            this.Site2.Name = "Site2";
            this.Site2.ReadOnly = true;
            // 
            // colFrequency
            // 
            this.colFrequency.HeaderText = "f";
            this.colFrequency.Name = "colFrequency";
            this.colFrequency.ReadOnly = true;
            this.colFrequency.Width = 200;
            // 
            // colChangeOfFrequency
            // 
            this.colChangeOfFrequency.HeaderText = "df/dt";
            this.colChangeOfFrequency.Name = "colChangeOfFrequency";
            this.colChangeOfFrequency.ReadOnly = true;
            this.colChangeOfFrequency.Width = 200;
            // 
            // Active
            // 
            this.Active.HeaderText = "Active";
            this.Active.Name = "Active";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(667, 18);
            this.flowLayoutPanel1.TabIndex = 0;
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
            this.label1.Size = new System.Drawing.Size(173, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Application - Island detection";
            // 
            // panel4ISDsUpper
            // 
            this.panel4ISDsUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel4ISDsUpper.Controls.Add(this.cbDynamicActive);
            this.panel4ISDsUpper.Controls.Add(this.cbStaticActive);
            this.panel4ISDsUpper.Controls.Add(this.label7);
            this.panel4ISDsUpper.Controls.Add(this.tbName4ALL_ISDs);
            this.panel4ISDsUpper.Controls.Add(this.label6);
            this.panel4ISDsUpper.Controls.Add(this.label5);
            this.panel4ISDsUpper.Controls.Add(this.tbID);
            this.panel4ISDsUpper.Controls.Add(this.cbISDaktiv);
            this.panel4ISDsUpper.Controls.Add(this.LName);
            this.panel4ISDsUpper.Controls.Add(this.tbTimeDynamic);
            this.panel4ISDsUpper.Controls.Add(this.TBNameISD);
            this.panel4ISDsUpper.Controls.Add(this.tbTimeStatic);
            this.panel4ISDsUpper.Controls.Add(this.Ltimeconstant);
            this.panel4ISDsUpper.Controls.Add(this.label4);
            this.panel4ISDsUpper.Controls.Add(this.label3);
            this.panel4ISDsUpper.Controls.Add(this.label2);
            this.panel4ISDsUpper.Controls.Add(this.tbHigh1Dynamic);
            this.panel4ISDsUpper.Controls.Add(this.tbHigh1Static);
            this.panel4ISDsUpper.Controls.Add(this.tbHigh2Static);
            this.panel4ISDsUpper.Controls.Add(this.cbStaticWarning);
            this.panel4ISDsUpper.Controls.Add(this.LError);
            this.panel4ISDsUpper.Controls.Add(this.LWarning);
            this.panel4ISDsUpper.Location = new System.Drawing.Point(4, 23);
            this.panel4ISDsUpper.Name = "panel4ISDsUpper";
            this.panel4ISDsUpper.Size = new System.Drawing.Size(661, 203);
            this.panel4ISDsUpper.TabIndex = 0;
            this.panel4ISDsUpper.Paint += new System.Windows.Forms.PaintEventHandler(this.panel4ISDsUpper_Paint);
            // 
            // cbDynamicActive
            // 
            this.cbDynamicActive.AutoSize = true;
            this.cbDynamicActive.Location = new System.Drawing.Point(413, 64);
            this.cbDynamicActive.Name = "cbDynamicActive";
            this.cbDynamicActive.Size = new System.Drawing.Size(67, 17);
            this.cbDynamicActive.TabIndex = 5;
            this.cbDynamicActive.Text = "Dynamic";
            this.cbDynamicActive.UseVisualStyleBackColor = true;
            this.cbDynamicActive.CheckedChanged += new System.EventHandler(this.cbDynamicActive_CheckedChanged);
            // 
            // cbStaticActive
            // 
            this.cbStaticActive.AutoSize = true;
            this.cbStaticActive.Location = new System.Drawing.Point(269, 64);
            this.cbStaticActive.Name = "cbStaticActive";
            this.cbStaticActive.Size = new System.Drawing.Size(53, 17);
            this.cbStaticActive.TabIndex = 4;
            this.cbStaticActive.Text = "Static";
            this.cbStaticActive.UseVisualStyleBackColor = true;
            this.cbStaticActive.CheckedChanged += new System.EventHandler(this.cbStaticActive_CheckedChanged);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.SystemColors.Control;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(21, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Name (for all)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName4ALL_ISDs
            // 
            this.tbName4ALL_ISDs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbName4ALL_ISDs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbName4ALL_ISDs.Location = new System.Drawing.Point(97, 8);
            this.tbName4ALL_ISDs.Name = "tbName4ALL_ISDs";
            this.tbName4ALL_ISDs.Size = new System.Drawing.Size(130, 20);
            this.tbName4ALL_ISDs.TabIndex = 0;
            this.tbName4ALL_ISDs.TextChanged += new System.EventHandler(this.tbName4ALL_ISDs_TextChanged);
            this.tbName4ALL_ISDs.Leave += new System.EventHandler(this.tbName4ALL_ISDs_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(320, 97);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = " [s]";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(461, 97);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = " [s]";
            // 
            // tbID
            // 
            this.tbID.Location = new System.Drawing.Point(361, 11);
            this.tbID.Name = "tbID";
            this.tbID.Size = new System.Drawing.Size(100, 20);
            this.tbID.TabIndex = 2;
            this.tbID.Visible = false;
            // 
            // cbISDaktiv
            // 
            this.cbISDaktiv.AutoSize = true;
            this.cbISDaktiv.Location = new System.Drawing.Point(235, 40);
            this.cbISDaktiv.Name = "cbISDaktiv";
            this.cbISDaktiv.Size = new System.Drawing.Size(56, 17);
            this.cbISDaktiv.TabIndex = 3;
            this.cbISDaktiv.Text = "Active";
            this.cbISDaktiv.UseVisualStyleBackColor = true;
            this.cbISDaktiv.CheckedChanged += new System.EventHandler(this.cbISDaktiv_CheckedChanged);
            // 
            // LName
            // 
            this.LName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.LName.AutoSize = true;
            this.LName.BackColor = System.Drawing.SystemColors.Control;
            this.LName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LName.Location = new System.Drawing.Point(21, 40);
            this.LName.Name = "LName";
            this.LName.Size = new System.Drawing.Size(35, 13);
            this.LName.TabIndex = 0;
            this.LName.Text = "Name";
            this.LName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTimeDynamic
            // 
            this.tbTimeDynamic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbTimeDynamic.BackColor = System.Drawing.SystemColors.Control;
            this.tbTimeDynamic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTimeDynamic.Location = new System.Drawing.Point(413, 94);
            this.tbTimeDynamic.Name = "tbTimeDynamic";
            this.tbTimeDynamic.Size = new System.Drawing.Size(37, 20);
            this.tbTimeDynamic.TabIndex = 7;
            this.tbTimeDynamic.Text = "0.2";
            this.tbTimeDynamic.TextChanged += new System.EventHandler(this.tbTimeDynamic_TextChanged);
            this.tbTimeDynamic.Leave += new System.EventHandler(this.tbTimeDynamic_Leave);
            // 
            // TBNameISD
            // 
            this.TBNameISD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.TBNameISD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBNameISD.Location = new System.Drawing.Point(97, 36);
            this.TBNameISD.Name = "TBNameISD";
            this.TBNameISD.Size = new System.Drawing.Size(130, 20);
            this.TBNameISD.TabIndex = 1;
            this.TBNameISD.TextChanged += new System.EventHandler(this.TBNameISD_TextChanged);
            this.TBNameISD.Leave += new System.EventHandler(this.TBNameISD_Leave);
            // 
            // tbTimeStatic
            // 
            this.tbTimeStatic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbTimeStatic.BackColor = System.Drawing.SystemColors.Control;
            this.tbTimeStatic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTimeStatic.Location = new System.Drawing.Point(269, 94);
            this.tbTimeStatic.Name = "tbTimeStatic";
            this.tbTimeStatic.Size = new System.Drawing.Size(40, 20);
            this.tbTimeStatic.TabIndex = 6;
            this.tbTimeStatic.Text = "0.48";
            this.tbTimeStatic.TextChanged += new System.EventHandler(this.tbTimeStatic_TextChanged);
            this.tbTimeStatic.Leave += new System.EventHandler(this.tbTimeStatic_Leave);
            // 
            // Ltimeconstant
            // 
            this.Ltimeconstant.AutoSize = true;
            this.Ltimeconstant.Location = new System.Drawing.Point(21, 94);
            this.Ltimeconstant.Name = "Ltimeconstant";
            this.Ltimeconstant.Size = new System.Drawing.Size(77, 13);
            this.Ltimeconstant.TabIndex = 0;
            this.Ltimeconstant.Text = "Time constant ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(463, 161);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "[Hz/s]";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(322, 162);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "[Hz]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(322, 135);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "[Hz]";
            // 
            // tbHigh1Dynamic
            // 
            this.tbHigh1Dynamic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbHigh1Dynamic.BackColor = System.Drawing.SystemColors.Control;
            this.tbHigh1Dynamic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHigh1Dynamic.Location = new System.Drawing.Point(413, 157);
            this.tbHigh1Dynamic.Name = "tbHigh1Dynamic";
            this.tbHigh1Dynamic.Size = new System.Drawing.Size(40, 20);
            this.tbHigh1Dynamic.TabIndex = 11;
            this.tbHigh1Dynamic.TextChanged += new System.EventHandler(this.tbHigh1Dynamic_TextChanged);
            this.tbHigh1Dynamic.Leave += new System.EventHandler(this.tbHigh1Dynamic_Leave);
            // 
            // tbHigh1Static
            // 
            this.tbHigh1Static.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbHigh1Static.BackColor = System.Drawing.SystemColors.Control;
            this.tbHigh1Static.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHigh1Static.Location = new System.Drawing.Point(269, 158);
            this.tbHigh1Static.Name = "tbHigh1Static";
            this.tbHigh1Static.Size = new System.Drawing.Size(40, 20);
            this.tbHigh1Static.TabIndex = 10;
            this.tbHigh1Static.TextChanged += new System.EventHandler(this.tbHigh1Static_TextChanged);
            this.tbHigh1Static.Leave += new System.EventHandler(this.tbHigh1Static_Leave);
            // 
            // tbHigh2Static
            // 
            this.tbHigh2Static.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbHigh2Static.BackColor = System.Drawing.SystemColors.Control;
            this.tbHigh2Static.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHigh2Static.Location = new System.Drawing.Point(269, 132);
            this.tbHigh2Static.Name = "tbHigh2Static";
            this.tbHigh2Static.Size = new System.Drawing.Size(40, 20);
            this.tbHigh2Static.TabIndex = 8;
            this.tbHigh2Static.TextChanged += new System.EventHandler(this.tbHigh2Static_TextChanged);
            this.tbHigh2Static.Leave += new System.EventHandler(this.tbHigh2Static_Leave);
            // 
            // cbStaticWarning
            // 
            this.cbStaticWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cbStaticWarning.AutoSize = true;
            this.cbStaticWarning.Location = new System.Drawing.Point(226, 162);
            this.cbStaticWarning.Name = "cbStaticWarning";
            this.cbStaticWarning.Size = new System.Drawing.Size(15, 14);
            this.cbStaticWarning.TabIndex = 9;
            this.cbStaticWarning.UseVisualStyleBackColor = true;
            this.cbStaticWarning.CheckedChanged += new System.EventHandler(this.cbStaticWarning_CheckedChanged);
            // 
            // LError
            // 
            this.LError.AutoSize = true;
            this.LError.Location = new System.Drawing.Point(21, 133);
            this.LError.Name = "LError";
            this.LError.Size = new System.Drawing.Size(109, 13);
            this.LError.TabIndex = 0;
            this.LError.Text = "Limit for Network Split";
            // 
            // LWarning
            // 
            this.LWarning.AutoSize = true;
            this.LWarning.Location = new System.Drawing.Point(21, 160);
            this.LWarning.Name = "LWarning";
            this.LWarning.Size = new System.Drawing.Size(195, 13);
            this.LWarning.TabIndex = 0;
            this.LWarning.Text = "Limit for Potential Network Split is active";
            // 
            // ApplicationDetails4ISDs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ApplicationDetails4ISDs";
            this.Size = new System.Drawing.Size(669, 603);
            this.Load += new System.EventHandler(this.ApplicatonDetails_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4ISDsMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel4ISDsUpper.ResumeLayout(false);
            this.panel4ISDsUpper.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.DataGridViewTextBoxColumn Site2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFrequency;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChangeOfFrequency;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Active;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbName4ALL_ISDs;
        private System.Windows.Forms.CheckBox cbDynamicActive;
        private System.Windows.Forms.CheckBox cbStaticActive;
    }
}
