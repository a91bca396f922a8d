namespace AccessDataConverter.UI
{
    partial class ImportExportSelector
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelImporters = new System.Windows.Forms.Label();
            this.listImporters = new System.Windows.Forms.ListBox();
            this.labelExporters = new System.Windows.Forms.Label();
            this.listExporters = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelImporters
            // 
            this.labelImporters.AutoSize = true;
            this.labelImporters.Location = new System.Drawing.Point(12, 9);
            this.labelImporters.Name = "labelImporters";
            this.labelImporters.Text = "Data Importer";
            // 
            // listImporters
            // 
            this.listImporters.Location = new System.Drawing.Point(12, 28);
            this.listImporters.Name = "listImporters";
            this.listImporters.Size = new System.Drawing.Size(220, 160);
            this.listImporters.TabIndex = 0;
            this.listImporters.SelectedIndexChanged += new System.EventHandler(this.listImporters_SelectedIndexChanged);
            // 
            // labelExporters
            // 
            this.labelExporters.AutoSize = true;
            this.labelExporters.Location = new System.Drawing.Point(248, 9);
            this.labelExporters.Name = "labelExporters";
            this.labelExporters.Text = "Data Exporter";
            // 
            // listExporters
            // 
            this.listExporters.Location = new System.Drawing.Point(248, 28);
            this.listExporters.Name = "listExporters";
            this.listExporters.Size = new System.Drawing.Size(220, 160);
            this.listExporters.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(312, 200);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(393, 200);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // ImportExportSelector
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(480, 235);
            this.Controls.Add(this.labelImporters);
            this.Controls.Add(this.listImporters);
            this.Controls.Add(this.labelExporters);
            this.Controls.Add(this.listExporters);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExportSelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Data Importer and Exporter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelImporters;
        private System.Windows.Forms.ListBox listImporters;
        private System.Windows.Forms.Label labelExporters;
        private System.Windows.Forms.ListBox listExporters;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
