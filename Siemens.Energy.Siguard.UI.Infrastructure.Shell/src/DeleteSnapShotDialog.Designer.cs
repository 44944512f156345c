namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    partial class DeleteSnapShotDialog
    {
        private System.Windows.Forms.DataGridView dataGridTimeSlices;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAbort;

        private void InitializeComponent()
        {
            this.dataGridTimeSlices = new System.Windows.Forms.DataGridView();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTimeSlices)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridTimeSlices
            // 
            this.dataGridTimeSlices.AllowUserToAddRows = false;
            this.dataGridTimeSlices.AllowUserToDeleteRows = false;
            this.dataGridTimeSlices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridTimeSlices.Location = new System.Drawing.Point(3, 3);
            this.dataGridTimeSlices.MultiSelect = false;
            this.dataGridTimeSlices.Name = "dataGridTimeSlices";
            this.dataGridTimeSlices.ReadOnly = true;
            this.dataGridTimeSlices.RowHeadersVisible = false;
            this.dataGridTimeSlices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridTimeSlices.Size = new System.Drawing.Size(474, 200);
            this.dataGridTimeSlices.TabIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(321, 209);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Delete";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(402, 209);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(75, 23);
            this.buttonAbort.TabIndex = 2;
            this.buttonAbort.Text = "Cancel";
            this.buttonAbort.UseVisualStyleBackColor = true;
            // 
            // DeleteSnapShotDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.dataGridTimeSlices);
            this.Name = "DeleteSnapShotDialog";
            this.Size = new System.Drawing.Size(480, 235);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTimeSlices)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
