namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    partial class CalculationDetails
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.CBCalculationFormula = new System.Windows.Forms.ComboBox();
            this.LCalcName = new System.Windows.Forms.Label();
            this.LCalcFactor = new System.Windows.Forms.Label();
            this.LFormula = new System.Windows.Forms.Label();
            this.EBCalcName = new System.Windows.Forms.TextBox();
            this.LEqualSign = new System.Windows.Forms.Label();
            this.EBCalcFactor = new System.Windows.Forms.TextBox();
            this.LMultipicate = new System.Windows.Forms.Label();
            this.LFormulaDescription = new System.Windows.Forms.Label();
            this.EBCalcFormulaEntrys = new System.Windows.Forms.TextBox[7];
            this.EBCalcFormulaEntrys[0] = new System.Windows.Forms.TextBox();
            this.EBCalcFormulaEntrys[1] = new System.Windows.Forms.TextBox();
            this.EBCalcFormulaEntrys[2] = new System.Windows.Forms.TextBox();
            this.EBCalcFormulaEntrys[3] = new System.Windows.Forms.TextBox();
            this.EBCalcFormulaEntrys[4] = new System.Windows.Forms.TextBox();
            this.EBCalcFormulaEntrys[5] = new System.Windows.Forms.TextBox();
            this.EBCalcFormulaEntrys[6] = new System.Windows.Forms.TextBox();
            this.LInputMeasurements = new System.Windows.Forms.Label();
            this.LInputs = new System.Windows.Forms.Label[7];
            this.LInputs[1] = new System.Windows.Forms.Label();
            this.LInputs[2] = new System.Windows.Forms.Label();
            this.LInputs[3] = new System.Windows.Forms.Label();
            this.LInputs[4] = new System.Windows.Forms.Label();
            this.LInputs[5] = new System.Windows.Forms.Label();
            this.LInputs[0] = new System.Windows.Forms.Label();
            this.LInputs[6] = new System.Windows.Forms.Label();
            this.CheckboxCalculationArchive = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Selected calculated measurement";
            // 
            // CBCalculationFormula
            // 
            this.CBCalculationFormula.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBCalculationFormula.FormattingEnabled = true;
            this.CBCalculationFormula.Location = new System.Drawing.Point(325, 44);
            this.CBCalculationFormula.Name = "CBCalculationFormula";
            this.CBCalculationFormula.Size = new System.Drawing.Size(284, 21);
            this.CBCalculationFormula.Sorted = true;
            this.CBCalculationFormula.TabIndex = 3;
            this.CBCalculationFormula.MaxDropDownItems = 40;
            this.toolTip1.SetToolTip(this.CBCalculationFormula, "Formula of the calculation");
            this.CBCalculationFormula.SelectedIndexChanged += new System.EventHandler(this.CBCalculationFormula_SelectedIndexChanged);
            this.CBCalculationFormula.DropDown += new System.EventHandler(this.CBCalculationFormula_DropDown);
            this.CBCalculationFormula.DropDownClosed += new System.EventHandler(this.CBCalculationFormula_DropDownClosed);
            this.CBCalculationFormula.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CBCalculationFormula_KeyDown);
            // 
            // LCalcName
            // 
            this.LCalcName.AutoSize = true;
            this.LCalcName.BackColor = System.Drawing.SystemColors.Control;
            this.LCalcName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LCalcName.Location = new System.Drawing.Point(3, 26);
            this.LCalcName.Name = "LCalcName";
            this.LCalcName.Size = new System.Drawing.Size(35, 13);
            this.LCalcName.TabIndex = 0;
            this.LCalcName.Text = "Name";
            this.LCalcName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LCalcFactor
            // 
            this.LCalcFactor.AutoSize = true;
            this.LCalcFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LCalcFactor.Location = new System.Drawing.Point(252, 26);
            this.LCalcFactor.Name = "LCalcFactor";
            this.LCalcFactor.Size = new System.Drawing.Size(37, 13);
            this.LCalcFactor.TabIndex = 0;
            this.LCalcFactor.Text = "Factor";
            this.LCalcFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LFormula
            // 
            this.LFormula.AutoSize = true;
            this.LFormula.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LFormula.Location = new System.Drawing.Point(322, 25);
            this.LFormula.Name = "LFormula";
            this.LFormula.Size = new System.Drawing.Size(44, 13);
            this.LFormula.TabIndex = 0;
            this.LFormula.Text = "Formula";
            this.LFormula.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EBCalcName
            // 
            this.EBCalcName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcName.Location = new System.Drawing.Point(6, 45);
            this.EBCalcName.Name = "EBCalcName";
            this.EBCalcName.Size = new System.Drawing.Size(214, 20);
            this.EBCalcName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.EBCalcName, "Name of the calculation.");
            this.EBCalcName.TextChanged += new System.EventHandler(this.EBCalcName_TextChanged);
            this.EBCalcName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcName_KeyDown);
            this.EBCalcName.Leave += new System.EventHandler(this.EBCalcName_Leave);
            // 
            // LEqualSign
            // 
            this.LEqualSign.AutoSize = true;
            this.LEqualSign.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LEqualSign.Location = new System.Drawing.Point(226, 43);
            this.LEqualSign.Name = "LEqualSign";
            this.LEqualSign.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LEqualSign.Size = new System.Drawing.Size(18, 23);
            this.LEqualSign.TabIndex = 0;
            this.LEqualSign.Text = "=";
            this.LEqualSign.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // EBCalcFactor
            // 
            this.EBCalcFactor.Location = new System.Drawing.Point(250, 46);
            this.EBCalcFactor.Name = "EBCalcFactor";
            this.EBCalcFactor.Size = new System.Drawing.Size(50, 20);
            this.EBCalcFactor.TabIndex = 2;
            this.toolTip1.SetToolTip(this.EBCalcFactor, "Factor value of the calculation");
            this.EBCalcFactor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFactor_KeyDown);
            this.EBCalcFactor.Leave += new System.EventHandler(this.EBCalcFactor_Leave);
            this.EBCalcFactor.TextChanged += new System.EventHandler(this.EBCalcFactor_TextChanged);
            this.EBCalcFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EBCalcFactor_KeyPress);
            // 
            // LMultipicate
            // 
            this.LMultipicate.AutoSize = true;
            this.LMultipicate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LMultipicate.Location = new System.Drawing.Point(306, 44);
            this.LMultipicate.Name = "LMultipicate";
            this.LMultipicate.Size = new System.Drawing.Size(16, 20);
            this.LMultipicate.TabIndex = 24;
            this.LMultipicate.Text = "x";
            this.LMultipicate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LFormulaDescription
            // 
            this.LFormulaDescription.AutoSize = true;
            this.LFormulaDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LFormulaDescription.Location = new System.Drawing.Point(322, 72);
            this.LFormulaDescription.Name = "LFormulaDescription";
            this.LFormulaDescription.Size = new System.Drawing.Size(98, 13);
            this.LFormulaDescription.TabIndex = 0;
            this.LFormulaDescription.Text = "Formula description";
            this.toolTip1.SetToolTip(this.LFormulaDescription, "Formula description");
            // 
            // EBCalcFormulaEntrys[5]
            // 
            this.EBCalcFormulaEntrys[5].AllowDrop = true;
            this.EBCalcFormulaEntrys[5].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[5].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcFormulaEntrys[5].Location = new System.Drawing.Point(367, 254);
            this.EBCalcFormulaEntrys[5].Name = "EBCalcFormulaEntrys[5]";
            this.EBCalcFormulaEntrys[5].ReadOnly = true;
            this.EBCalcFormulaEntrys[5].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[5].TabIndex = 9;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[5], "Sixth parameter of the formula");
            this.EBCalcFormulaEntrys[5].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[5].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[5].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[5].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[5].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[5].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // EBCalcFormulaEntrys[4]
            // 
            this.EBCalcFormulaEntrys[4].AllowDrop = true;
            this.EBCalcFormulaEntrys[4].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[4].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcFormulaEntrys[4].Location = new System.Drawing.Point(367, 228);
            this.EBCalcFormulaEntrys[4].Name = "EBCalcFormulaEntrys[4]";
            this.EBCalcFormulaEntrys[4].ReadOnly = true;
            this.EBCalcFormulaEntrys[4].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[4].TabIndex = 8;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[4], "Fifth parameter of the formula");
            this.EBCalcFormulaEntrys[4].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[4].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[4].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[4].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[4].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[4].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // EBCalcFormulaEntrys[3]
            // 
            this.EBCalcFormulaEntrys[3].AllowDrop = true;
            this.EBCalcFormulaEntrys[3].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[3].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcFormulaEntrys[3].Location = new System.Drawing.Point(367, 202);
            this.EBCalcFormulaEntrys[3].Name = "EBCalcFormulaEntrys[3]";
            this.EBCalcFormulaEntrys[3].ReadOnly = true;
            this.EBCalcFormulaEntrys[3].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[3].TabIndex = 7;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[3], "Fourth parameter of the formula");
            this.EBCalcFormulaEntrys[3].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[3].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[3].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[3].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[3].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[3].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // EBCalcFormulaEntrys[1]
            // 
            this.EBCalcFormulaEntrys[1].AllowDrop = true;
            this.EBCalcFormulaEntrys[1].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[1].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcFormulaEntrys[1].Location = new System.Drawing.Point(367, 150);
            this.EBCalcFormulaEntrys[1].Name = "EBCalcFormulaEntrys[1]";
            this.EBCalcFormulaEntrys[1].ReadOnly = true;
            this.EBCalcFormulaEntrys[1].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[1].TabIndex = 5;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[1], "Second parameter of the formula");
            this.EBCalcFormulaEntrys[1].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[1].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[1].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[1].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[1].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[1].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // LInputMeasurements
            // 
            this.LInputMeasurements.AutoSize = true;
            this.LInputMeasurements.Location = new System.Drawing.Point(322, 105);
            this.LInputMeasurements.Name = "LInputMeasurements";
            this.LInputMeasurements.Size = new System.Drawing.Size(102, 13);
            this.LInputMeasurements.TabIndex = 0;
            this.LInputMeasurements.Text = "Input measurements";
            this.LInputMeasurements.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolTip1.SetToolTip(this.LInputMeasurements, "Input measurements");
            // 
            // LInputs[1]
            // 
            this.LInputs[1].AutoSize = true;
            this.LInputs[1].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LInputs[1].Location = new System.Drawing.Point(322, 150);
            this.LInputs[1].Name = "LInputs[1]";
            this.LInputs[1].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[1].Size = new System.Drawing.Size(16, 16);
            this.LInputs[1].TabIndex = 19;
            this.LInputs[1].Text = "2:";
            this.toolTip1.SetToolTip(this.LInputs[1], "Parameter type");
            // 
            // LInputs[2]
            // 
            this.LInputs[2].AllowDrop = true;
            this.LInputs[2].AutoSize = true;
            this.LInputs[2].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LInputs[2].Location = new System.Drawing.Point(322, 176);
            this.LInputs[2].Name = "LInputs[2]";
            this.LInputs[2].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[2].Size = new System.Drawing.Size(16, 16);
            this.LInputs[2].TabIndex = 20;
            this.LInputs[2].Text = "3:";
            this.toolTip1.SetToolTip(this.LInputs[2], "Parameter type");
            // 
            // LInputs[3]
            // 
            this.LInputs[3].AutoSize = true;
            this.LInputs[3].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LInputs[3].Location = new System.Drawing.Point(322, 202);
            this.LInputs[3].Name = "LInputs[3]";
            this.LInputs[3].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[3].Size = new System.Drawing.Size(16, 16);
            this.LInputs[3].TabIndex = 21;
            this.LInputs[3].Text = "4:";
            this.toolTip1.SetToolTip(this.LInputs[3], "Parameter type");
            // 
            // LInputs[4]
            // 
            this.LInputs[4].AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.LInputs[4].AutoSize = true;
            this.LInputs[4].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LInputs[4].Location = new System.Drawing.Point(322, 228);
            this.LInputs[4].Name = "LInputs[4]";
            this.LInputs[4].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[4].Size = new System.Drawing.Size(16, 16);
            this.LInputs[4].TabIndex = 22;
            this.LInputs[4].Text = "5:";
            this.toolTip1.SetToolTip(this.LInputs[4], "Parameter type");
            // 
            // LInputs[5]
            // 
            this.LInputs[5].AutoSize = true;
            this.LInputs[5].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LInputs[5].Location = new System.Drawing.Point(322, 254);
            this.LInputs[5].Name = "LInputs[5]";
            this.LInputs[5].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[5].Size = new System.Drawing.Size(16, 16);
            this.LInputs[5].TabIndex = 23;
            this.LInputs[5].Text = "6:";
            this.toolTip1.SetToolTip(this.LInputs[5], "Parameter type");
            // 
            // LInputs[0]
            // 
            this.LInputs[0].AutoSize = true;
            this.LInputs[0].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LInputs[0].Location = new System.Drawing.Point(322, 124);
            this.LInputs[0].Name = "LInputs[0]";
            this.LInputs[0].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[0].Size = new System.Drawing.Size(16, 16);
            this.LInputs[0].TabIndex = 18;
            this.LInputs[0].Text = "1:";
            this.toolTip1.SetToolTip(this.LInputs[0], "Parameter type");
            // 
            // EBCalcFormulaEntrys[0]
            // 
            this.EBCalcFormulaEntrys[0].AllowDrop = true;
            this.EBCalcFormulaEntrys[0].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[0].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcFormulaEntrys[0].Location = new System.Drawing.Point(367, 124);
            this.EBCalcFormulaEntrys[0].Name = "EBCalcFormulaEntrys[0]";
            this.EBCalcFormulaEntrys[0].ReadOnly = true;
            this.EBCalcFormulaEntrys[0].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[0].TabIndex = 4;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[0], "First parameter of the formula");
            this.EBCalcFormulaEntrys[0].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[0].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[0].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[0].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[0].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[0].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // EBCalcFormulaEntrys[2]
            // 
            this.EBCalcFormulaEntrys[2].AllowDrop = true;
            this.EBCalcFormulaEntrys[2].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[2].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EBCalcFormulaEntrys[2].Location = new System.Drawing.Point(367, 176);
            this.EBCalcFormulaEntrys[2].Name = "EBCalcFormulaEntrys[2]";
            this.EBCalcFormulaEntrys[2].ReadOnly = true;
            this.EBCalcFormulaEntrys[2].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[2].TabIndex = 6;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[2], "Third parameter of the formula");
            this.EBCalcFormulaEntrys[2].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[2].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[2].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[2].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[2].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[2].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // CheckboxCalculationArchive
            // 
            this.CheckboxCalculationArchive.AutoSize = true;
            this.CheckboxCalculationArchive.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.CheckboxCalculationArchive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckboxCalculationArchive.Location = new System.Drawing.Point(6, 71);
            this.CheckboxCalculationArchive.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.CheckboxCalculationArchive.Name = "CheckboxCalculationArchive";
            this.CheckboxCalculationArchive.Size = new System.Drawing.Size(134, 17);
            this.CheckboxCalculationArchive.TabIndex = 10;
            this.CheckboxCalculationArchive.Text = "Save results to archive";
            this.CheckboxCalculationArchive.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.CheckboxCalculationArchive, "Save results to archive");
            this.CheckboxCalculationArchive.UseVisualStyleBackColor = true;
            this.CheckboxCalculationArchive.CheckedChanged += new System.EventHandler(this.CheckboxCalculationArchive_CheckedChanged);
            this.CheckboxCalculationArchive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcName_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1223, 18);
            this.panel1.TabIndex = 35;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[6]);
            this.panel2.Controls.Add(this.LInputs[6]);
            this.panel2.Controls.Add(this.LCalcName);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[2]);
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[5]);
            this.panel2.Controls.Add(this.LMultipicate);
            this.panel2.Controls.Add(this.LFormulaDescription);
            this.panel2.Controls.Add(this.CheckboxCalculationArchive);
            this.panel2.Controls.Add(this.LInputs[5]);
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[0]);
            this.panel2.Controls.Add(this.LInputs[4]);
            this.panel2.Controls.Add(this.LEqualSign);
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[4]);
            this.panel2.Controls.Add(this.LInputs[0]);
            this.panel2.Controls.Add(this.CBCalculationFormula);
            this.panel2.Controls.Add(this.EBCalcFactor);
            this.panel2.Controls.Add(this.LInputs[3]);
            this.panel2.Controls.Add(this.EBCalcName);
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[3]);
            this.panel2.Controls.Add(this.LCalcFactor);
            this.panel2.Controls.Add(this.LInputs[2]);
            this.panel2.Controls.Add(this.LInputMeasurements);
            this.panel2.Controls.Add(this.LInputs[1]);
            this.panel2.Controls.Add(this.LFormula);
            this.panel2.Controls.Add(this.EBCalcFormulaEntrys[1]);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1192, 407);
            this.panel2.TabIndex = 0;
            // 
            // LInputs[6]
            // 
            this.LInputs[6].AutoSize = true;
            this.LInputs[6].Location = new System.Drawing.Point(322, 280);
            this.LInputs[6].Name = "LInputs[6]";
            this.LInputs[6].Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LInputs[6].Size = new System.Drawing.Size(16, 16);
            this.LInputs[6].TabIndex = 24;
            this.LInputs[6].Text = "7:";
            this.toolTip1.SetToolTip(this.LInputs[6], "Parameter type");
            // 
            // EBCalcFormulaEntrys[6]
            // 
            this.EBCalcFormulaEntrys[6].AllowDrop = true;
            this.EBCalcFormulaEntrys[6].BackColor = System.Drawing.SystemColors.Window;
            this.EBCalcFormulaEntrys[6].Location = new System.Drawing.Point(367, 281);
            this.EBCalcFormulaEntrys[6].Name = "EBCalcFormulaEntrys[6]";
            this.EBCalcFormulaEntrys[6].ReadOnly = true;
            this.EBCalcFormulaEntrys[6].Size = new System.Drawing.Size(242, 20);
            this.EBCalcFormulaEntrys[6].TabIndex = 10;
            this.toolTip1.SetToolTip(this.EBCalcFormulaEntrys[6], "Seventh parameter of the formula");
            this.EBCalcFormulaEntrys[6].DragDrop += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragDrop);
            this.EBCalcFormulaEntrys[6].DragEnter += new System.Windows.Forms.DragEventHandler(this.EBCalcFormulaEntry_DragEnter);
            this.EBCalcFormulaEntrys[6].KeyDown += new System.Windows.Forms.KeyEventHandler(this.EBCalcFormulaEntry_KeyDown);
            this.EBCalcFormulaEntrys[6].Leave += new System.EventHandler(this.EBCalcFormulaEntry_Leave);
            this.EBCalcFormulaEntrys[6].Enter += new System.EventHandler(this.EBCalcFormulaEntry_Enter);
            this.EBCalcFormulaEntrys[6].TextChanged += new System.EventHandler(this.EBCalcFormulaEntry_TextChanged);
            // 
            // CalculationDetails
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Name = "CalculationDetails";
            this.Size = new System.Drawing.Size(1053, 407);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LCalcName;
        private System.Windows.Forms.Label LCalcFactor;
        private System.Windows.Forms.Label LFormula;
        private System.Windows.Forms.Label LEqualSign;
        private System.Windows.Forms.TextBox EBCalcName;
        private System.Windows.Forms.TextBox[] EBCalcFormulaEntrys;
        private System.Windows.Forms.TextBox EBCalcFactor;
        private System.Windows.Forms.Label LFormulaDescription;
        private System.Windows.Forms.Label[] LInputs;
        private System.Windows.Forms.Label LMultipicate;
        private System.Windows.Forms.CheckBox CheckboxCalculationArchive;
        private System.Windows.Forms.ComboBox CBCalculationFormula;
        private System.Windows.Forms.Label LInputMeasurements;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
