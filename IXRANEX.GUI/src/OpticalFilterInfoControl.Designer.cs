namespace IXRANEX.GUI
{
    partial class OpticalFilterInfoControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelFilterPassBandMax = new System.Windows.Forms.Panel();
            this.textBoxInfoFilterPassBandMax = new System.Windows.Forms.TextBox();
            this.labelInfoFilterPassBandMax = new System.Windows.Forms.Label();
            this.panelFilterPassBandMin = new System.Windows.Forms.Panel();
            this.textBoxInfoFilterPassBandMin = new System.Windows.Forms.TextBox();
            this.labelInfoFilterPassBandMin = new System.Windows.Forms.Label();
            this.panelFilterType = new System.Windows.Forms.Panel();
            this.comboBoxInfoFilterType = new System.Windows.Forms.ComboBox();
            this.labelInfoFilterTypeValue = new System.Windows.Forms.Label();
            this.labelInfoFilterType = new System.Windows.Forms.Label();
            this.panelID = new System.Windows.Forms.Panel();
            this.textBoxInfoFilterID = new System.Windows.Forms.TextBox();
            this.buttonNewGuid = new System.Windows.Forms.Button();
            this.labelInfoFilterID = new System.Windows.Forms.Label();
            this.panelProductName = new System.Windows.Forms.Panel();
            this.textBoxInfoFilterProductName = new System.Windows.Forms.TextBox();
            this.labelInfoFilterProductName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxInfoFilterSupplier = new System.Windows.Forms.TextBox();
            this.labelInfoFilterSupplier = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBoxInfoFilterPartNumber = new System.Windows.Forms.TextBox();
            this.labelInfoFilterPartNumber = new System.Windows.Forms.Label();
            this.panelFilterPassBandMax.SuspendLayout();
            this.panelFilterPassBandMin.SuspendLayout();
            this.panelFilterType.SuspendLayout();
            this.panelID.SuspendLayout();
            this.panelProductName.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFilterPassBandMax
            // 
            this.panelFilterPassBandMax.Controls.Add(this.textBoxInfoFilterPassBandMax);
            this.panelFilterPassBandMax.Controls.Add(this.labelInfoFilterPassBandMax);
            this.panelFilterPassBandMax.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterPassBandMax.Location = new System.Drawing.Point(0, 88);
            this.panelFilterPassBandMax.Name = "panelFilterPassBandMax";
            this.panelFilterPassBandMax.Size = new System.Drawing.Size(399, 22);
            this.panelFilterPassBandMax.TabIndex = 10;
            // 
            // textBoxInfoFilterPassBandMax
            // 
            this.textBoxInfoFilterPassBandMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInfoFilterPassBandMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoFilterPassBandMax.Location = new System.Drawing.Point(100, 0);
            this.textBoxInfoFilterPassBandMax.Name = "textBoxInfoFilterPassBandMax";
            this.textBoxInfoFilterPassBandMax.Size = new System.Drawing.Size(299, 20);
            this.textBoxInfoFilterPassBandMax.TabIndex = 4;
            // 
            // labelInfoFilterPassBandMax
            // 
            this.labelInfoFilterPassBandMax.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterPassBandMax.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterPassBandMax.Name = "labelInfoFilterPassBandMax";
            this.labelInfoFilterPassBandMax.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterPassBandMax.TabIndex = 2;
            this.labelInfoFilterPassBandMax.Text = "Pass Band Max:";
            this.labelInfoFilterPassBandMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelFilterPassBandMin
            // 
            this.panelFilterPassBandMin.Controls.Add(this.textBoxInfoFilterPassBandMin);
            this.panelFilterPassBandMin.Controls.Add(this.labelInfoFilterPassBandMin);
            this.panelFilterPassBandMin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterPassBandMin.Location = new System.Drawing.Point(0, 66);
            this.panelFilterPassBandMin.Name = "panelFilterPassBandMin";
            this.panelFilterPassBandMin.Size = new System.Drawing.Size(399, 22);
            this.panelFilterPassBandMin.TabIndex = 9;
            // 
            // textBoxInfoFilterPassBandMin
            // 
            this.textBoxInfoFilterPassBandMin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInfoFilterPassBandMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoFilterPassBandMin.Location = new System.Drawing.Point(100, 0);
            this.textBoxInfoFilterPassBandMin.Name = "textBoxInfoFilterPassBandMin";
            this.textBoxInfoFilterPassBandMin.Size = new System.Drawing.Size(299, 20);
            this.textBoxInfoFilterPassBandMin.TabIndex = 4;
            // 
            // labelInfoFilterPassBandMin
            // 
            this.labelInfoFilterPassBandMin.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterPassBandMin.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterPassBandMin.Name = "labelInfoFilterPassBandMin";
            this.labelInfoFilterPassBandMin.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterPassBandMin.TabIndex = 2;
            this.labelInfoFilterPassBandMin.Text = "Pass Band Min:";
            this.labelInfoFilterPassBandMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelFilterType
            // 
            this.panelFilterType.Controls.Add(this.comboBoxInfoFilterType);
            this.panelFilterType.Controls.Add(this.labelInfoFilterTypeValue);
            this.panelFilterType.Controls.Add(this.labelInfoFilterType);
            this.panelFilterType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterType.Location = new System.Drawing.Point(0, 44);
            this.panelFilterType.Name = "panelFilterType";
            this.panelFilterType.Size = new System.Drawing.Size(399, 22);
            this.panelFilterType.TabIndex = 8;
            // 
            // comboBoxInfoFilterType
            // 
            this.comboBoxInfoFilterType.Dock = System.Windows.Forms.DockStyle.Right;
            this.comboBoxInfoFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInfoFilterType.FormattingEnabled = true;
            this.comboBoxInfoFilterType.Location = new System.Drawing.Point(278, 0);
            this.comboBoxInfoFilterType.Name = "comboBoxInfoFilterType";
            this.comboBoxInfoFilterType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxInfoFilterType.TabIndex = 4;
            this.comboBoxInfoFilterType.SelectedIndexChanged += new System.EventHandler(this.comboBoxInfoFilterType_SelectedIndexChanged);
            // 
            // labelInfoFilterTypeValue
            // 
            this.labelInfoFilterTypeValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterTypeValue.Location = new System.Drawing.Point(100, 0);
            this.labelInfoFilterTypeValue.Name = "labelInfoFilterTypeValue";
            this.labelInfoFilterTypeValue.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterTypeValue.TabIndex = 3;
            this.labelInfoFilterTypeValue.Text = "Type:";
            this.labelInfoFilterTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfoFilterType
            // 
            this.labelInfoFilterType.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterType.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterType.Name = "labelInfoFilterType";
            this.labelInfoFilterType.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterType.TabIndex = 2;
            this.labelInfoFilterType.Text = "Type:";
            this.labelInfoFilterType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelID
            // 
            this.panelID.Controls.Add(this.textBoxInfoFilterID);
            this.panelID.Controls.Add(this.buttonNewGuid);
            this.panelID.Controls.Add(this.labelInfoFilterID);
            this.panelID.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelID.Location = new System.Drawing.Point(0, 22);
            this.panelID.Name = "panelID";
            this.panelID.Size = new System.Drawing.Size(399, 22);
            this.panelID.TabIndex = 12;
            // 
            // textBoxInfoFilterID
            // 
            this.textBoxInfoFilterID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInfoFilterID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoFilterID.Location = new System.Drawing.Point(100, 0);
            this.textBoxInfoFilterID.Name = "textBoxInfoFilterID";
            this.textBoxInfoFilterID.Size = new System.Drawing.Size(241, 20);
            this.textBoxInfoFilterID.TabIndex = 5;
            // 
            // buttonNewGuid
            // 
            this.buttonNewGuid.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNewGuid.Location = new System.Drawing.Point(341, 0);
            this.buttonNewGuid.Name = "buttonNewGuid";
            this.buttonNewGuid.Size = new System.Drawing.Size(58, 22);
            this.buttonNewGuid.TabIndex = 4;
            this.buttonNewGuid.Text = "New";
            this.buttonNewGuid.UseVisualStyleBackColor = true;
            this.buttonNewGuid.Click += new System.EventHandler(this.buttonNewGuid_Click);
            // 
            // labelInfoFilterID
            // 
            this.labelInfoFilterID.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterID.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterID.Name = "labelInfoFilterID";
            this.labelInfoFilterID.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterID.TabIndex = 2;
            this.labelInfoFilterID.Text = "ID:";
            this.labelInfoFilterID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelProductName
            // 
            this.panelProductName.Controls.Add(this.textBoxInfoFilterProductName);
            this.panelProductName.Controls.Add(this.labelInfoFilterProductName);
            this.panelProductName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProductName.Location = new System.Drawing.Point(0, 0);
            this.panelProductName.Name = "panelProductName";
            this.panelProductName.Size = new System.Drawing.Size(399, 22);
            this.panelProductName.TabIndex = 11;
            // 
            // textBoxInfoFilterProductName
            // 
            this.textBoxInfoFilterProductName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInfoFilterProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoFilterProductName.Location = new System.Drawing.Point(100, 0);
            this.textBoxInfoFilterProductName.Name = "textBoxInfoFilterProductName";
            this.textBoxInfoFilterProductName.Size = new System.Drawing.Size(299, 20);
            this.textBoxInfoFilterProductName.TabIndex = 3;
            // 
            // labelInfoFilterProductName
            // 
            this.labelInfoFilterProductName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterProductName.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterProductName.Name = "labelInfoFilterProductName";
            this.labelInfoFilterProductName.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterProductName.TabIndex = 2;
            this.labelInfoFilterProductName.Text = "Product Name:";
            this.labelInfoFilterProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBoxInfoFilterSupplier);
            this.panel1.Controls.Add(this.labelInfoFilterSupplier);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(399, 22);
            this.panel1.TabIndex = 13;
            // 
            // textBoxInfoFilterSupplier
            // 
            this.textBoxInfoFilterSupplier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInfoFilterSupplier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoFilterSupplier.Location = new System.Drawing.Point(100, 0);
            this.textBoxInfoFilterSupplier.Name = "textBoxInfoFilterSupplier";
            this.textBoxInfoFilterSupplier.Size = new System.Drawing.Size(299, 20);
            this.textBoxInfoFilterSupplier.TabIndex = 4;
            // 
            // labelInfoFilterSupplier
            // 
            this.labelInfoFilterSupplier.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterSupplier.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterSupplier.Name = "labelInfoFilterSupplier";
            this.labelInfoFilterSupplier.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterSupplier.TabIndex = 2;
            this.labelInfoFilterSupplier.Text = "Supplier:";
            this.labelInfoFilterSupplier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBoxInfoFilterPartNumber);
            this.panel2.Controls.Add(this.labelInfoFilterPartNumber);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 132);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(399, 22);
            this.panel2.TabIndex = 14;
            // 
            // textBoxInfoFilterPartNumber
            // 
            this.textBoxInfoFilterPartNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInfoFilterPartNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoFilterPartNumber.Location = new System.Drawing.Point(100, 0);
            this.textBoxInfoFilterPartNumber.Name = "textBoxInfoFilterPartNumber";
            this.textBoxInfoFilterPartNumber.Size = new System.Drawing.Size(299, 20);
            this.textBoxInfoFilterPartNumber.TabIndex = 4;
            // 
            // labelInfoFilterPartNumber
            // 
            this.labelInfoFilterPartNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelInfoFilterPartNumber.Location = new System.Drawing.Point(0, 0);
            this.labelInfoFilterPartNumber.Name = "labelInfoFilterPartNumber";
            this.labelInfoFilterPartNumber.Size = new System.Drawing.Size(100, 22);
            this.labelInfoFilterPartNumber.TabIndex = 2;
            this.labelInfoFilterPartNumber.Text = "PartNumber:";
            this.labelInfoFilterPartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OpticalFilterInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelFilterPassBandMax);
            this.Controls.Add(this.panelFilterPassBandMin);
            this.Controls.Add(this.panelFilterType);
            this.Controls.Add(this.panelID);
            this.Controls.Add(this.panelProductName);
            this.Name = "OpticalFilterInfoControl";
            this.Size = new System.Drawing.Size(399, 162);
            this.panelFilterPassBandMax.ResumeLayout(false);
            this.panelFilterPassBandMax.PerformLayout();
            this.panelFilterPassBandMin.ResumeLayout(false);
            this.panelFilterPassBandMin.PerformLayout();
            this.panelFilterType.ResumeLayout(false);
            this.panelID.ResumeLayout(false);
            this.panelID.PerformLayout();
            this.panelProductName.ResumeLayout(false);
            this.panelProductName.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelFilterPassBandMax;
        private System.Windows.Forms.Label labelInfoFilterPassBandMax;
        private System.Windows.Forms.Panel panelFilterPassBandMin;
        private System.Windows.Forms.Label labelInfoFilterPassBandMin;
        private System.Windows.Forms.Panel panelFilterType;
        private System.Windows.Forms.Label labelInfoFilterType;
        private System.Windows.Forms.Panel panelID;
        private System.Windows.Forms.Label labelInfoFilterID;
        private System.Windows.Forms.Panel panelProductName;
        private System.Windows.Forms.Label labelInfoFilterProductName;
        private System.Windows.Forms.TextBox textBoxInfoFilterPassBandMax;
        private System.Windows.Forms.TextBox textBoxInfoFilterPassBandMin;
        private System.Windows.Forms.TextBox textBoxInfoFilterID;
        private System.Windows.Forms.Button buttonNewGuid;
        private System.Windows.Forms.TextBox textBoxInfoFilterProductName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxInfoFilterSupplier;
        private System.Windows.Forms.Label labelInfoFilterSupplier;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBoxInfoFilterPartNumber;
        private System.Windows.Forms.Label labelInfoFilterPartNumber;
        private System.Windows.Forms.ComboBox comboBoxInfoFilterType;
        private System.Windows.Forms.Label labelInfoFilterTypeValue;
    }
}
