namespace WindowsFormsApp4
{
    partial class Form1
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxBinPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.checkBoxAutoUpdateBat = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoUpdateVersion = new System.Windows.Forms.CheckBox();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.labelNewestVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxBinPath
            // 
            this.textBoxBinPath.Location = new System.Drawing.Point(12, 14);
            this.textBoxBinPath.Name = "textBoxBinPath";
            this.textBoxBinPath.Size = new System.Drawing.Size(440, 20);
            this.textBoxBinPath.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(458, 12);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // checkBoxAutoUpdateBat
            // 
            this.checkBoxAutoUpdateBat.AutoSize = true;
            this.checkBoxAutoUpdateBat.Location = new System.Drawing.Point(12, 46);
            this.checkBoxAutoUpdateBat.Name = "checkBoxAutoUpdateBat";
            this.checkBoxAutoUpdateBat.Size = new System.Drawing.Size(104, 17);
            this.checkBoxAutoUpdateBat.TabIndex = 2;
            this.checkBoxAutoUpdateBat.Text = "Auto update bat";
            this.checkBoxAutoUpdateBat.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoUpdateVersion
            // 
            this.checkBoxAutoUpdateVersion.AutoSize = true;
            this.checkBoxAutoUpdateVersion.Location = new System.Drawing.Point(160, 46);
            this.checkBoxAutoUpdateVersion.Name = "checkBoxAutoUpdateVersion";
            this.checkBoxAutoUpdateVersion.Size = new System.Drawing.Size(125, 17);
            this.checkBoxAutoUpdateVersion.TabIndex = 3;
            this.checkBoxAutoUpdateVersion.Text = "Auto update version";
            this.checkBoxAutoUpdateVersion.UseVisualStyleBackColor = true;
            // 
            // buttonConvert
            // 
            this.buttonConvert.Location = new System.Drawing.Point(458, 42);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(75, 23);
            this.buttonConvert.TabIndex = 4;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.UseVisualStyleBackColor = true;
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(12, 76);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(521, 16);
            this.labelResult.TabIndex = 5;
            // 
            // labelNewestVersion
            // 
            this.labelNewestVersion.Location = new System.Drawing.Point(12, 102);
            this.labelNewestVersion.Name = "labelNewestVersion";
            this.labelNewestVersion.Size = new System.Drawing.Size(521, 16);
            this.labelNewestVersion.TabIndex = 6;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 128);
            this.Controls.Add(this.textBoxBinPath);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.checkBoxAutoUpdateBat);
            this.Controls.Add(this.checkBoxAutoUpdateVersion);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.labelNewestVersion);
            this.Name = "Form1";
            this.Text = "NDTFWConvert";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxBinPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.CheckBox checkBoxAutoUpdateBat;
        private System.Windows.Forms.CheckBox checkBoxAutoUpdateVersion;
        private System.Windows.Forms.Button buttonConvert;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.Label labelNewestVersion;
    }
}
