namespace IXRANEX.GUI
{
    partial class OpticalFilterConfigurationForm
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
            IXRANEX.Illumination.OpticalFilter opticalFilter1 = new IXRANEX.Illumination.OpticalFilter();
            IXRANEX.Illumination.OpticalFilter opticalFilter2 = new IXRANEX.Illumination.OpticalFilter();
            IXRANEX.Illumination.OpticalFilter opticalFilter3 = new IXRANEX.Illumination.OpticalFilter();
            this.panelFilterSelection = new System.Windows.Forms.Panel();
            this.panelNewFilter = new System.Windows.Forms.Panel();
            this.opticalFilterInfoControlNewFilter = new IXRANEX.GUI.OpticalFilterInfoControl();
            this.radioButtonNewFilter = new System.Windows.Forms.RadioButton();
            this.panelFilterLibrary = new System.Windows.Forms.Panel();
            this.opticalFilterInfoControlFilterLibrary = new IXRANEX.GUI.OpticalFilterInfoControl();
            this.comboBoxFilterLibrary = new System.Windows.Forms.ComboBox();
            this.radioButtonFilterLibrary = new System.Windows.Forms.RadioButton();
            this.panelFilterSelected = new System.Windows.Forms.Panel();
            this.panelFilterOuter = new System.Windows.Forms.Panel();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.panelFilterInfo = new System.Windows.Forms.Panel();
            this.opticalFilterInfoControl = new IXRANEX.GUI.OpticalFilterInfoControl();
            this.comboBoxFilterPosition = new System.Windows.Forms.ComboBox();
            this.panelFilterSet = new System.Windows.Forms.Panel();
            this.buttonFilterSet = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelFilterSelection.SuspendLayout();
            this.panelNewFilter.SuspendLayout();
            this.panelFilterLibrary.SuspendLayout();
            this.panelFilterSelected.SuspendLayout();
            this.panelFilterOuter.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.panelFilterInfo.SuspendLayout();
            this.panelFilterSet.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // panelFilterSelection
            //
            this.panelFilterSelection.Controls.Add(this.panelNewFilter);
            this.panelFilterSelection.Controls.Add(this.radioButtonNewFilter);
            this.panelFilterSelection.Controls.Add(this.panelFilterLibrary);
            this.panelFilterSelection.Controls.Add(this.radioButtonFilterLibrary);
            this.panelFilterSelection.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelFilterSelection.Location = new System.Drawing.Point(0, 0);
            this.panelFilterSelection.Name = "panelFilterSelection";
            this.panelFilterSelection.Padding = new System.Windows.Forms.Padding(10);
            this.panelFilterSelection.Size = new System.Drawing.Size(442, 452);
            this.panelFilterSelection.TabIndex = 0;
            //
            // panelNewFilter
            //
            this.panelNewFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNewFilter.Controls.Add(this.opticalFilterInfoControlNewFilter);
            this.panelNewFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNewFilter.Enabled = false;
            this.panelNewFilter.Location = new System.Drawing.Point(10, 259);
            this.panelNewFilter.Name = "panelNewFilter";
            this.panelNewFilter.Padding = new System.Windows.Forms.Padding(10);
            this.panelNewFilter.Size = new System.Drawing.Size(422, 178);
            this.panelNewFilter.TabIndex = 2;
            //
            // opticalFilterInfoControlNewFilter
            //
            this.opticalFilterInfoControlNewFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            opticalFilter1.GuidID = new System.Guid("00000000-0000-0000-0000-000000000000");
            opticalFilter1.PartNumber = "";
            opticalFilter1.PassBandMax = 0;
            opticalFilter1.PassBandMin = 0;
            opticalFilter1.ProductName = "";
            opticalFilter1.Supplier = "";
            opticalFilter1.Type = IXRANEX.Illumination.OpticalFilterType.None;
            this.opticalFilterInfoControlNewFilter.Filter = opticalFilter1;
            this.opticalFilterInfoControlNewFilter.Location = new System.Drawing.Point(10, 10);
            this.opticalFilterInfoControlNewFilter.Name = "opticalFilterInfoControlNewFilter";
            this.opticalFilterInfoControlNewFilter.Size = new System.Drawing.Size(400, 156);
            this.opticalFilterInfoControlNewFilter.TabIndex = 2;
            //
            // radioButtonNewFilter
            //
            this.radioButtonNewFilter.AutoSize = true;
            this.radioButtonNewFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioButtonNewFilter.Location = new System.Drawing.Point(10, 232);
            this.radioButtonNewFilter.Name = "radioButtonNewFilter";
            this.radioButtonNewFilter.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.radioButtonNewFilter.Size = new System.Drawing.Size(422, 27);
            this.radioButtonNewFilter.TabIndex = 3;
            this.radioButtonNewFilter.Text = "New Filter:";
            this.radioButtonNewFilter.UseVisualStyleBackColor = true;
            this.radioButtonNewFilter.CheckedChanged += new System.EventHandler(this.radioButtonNewFilter_CheckedChanged);
            //
            // panelFilterLibrary
            //
            this.panelFilterLibrary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFilterLibrary.Controls.Add(this.opticalFilterInfoControlFilterLibrary);
            this.panelFilterLibrary.Controls.Add(this.comboBoxFilterLibrary);
            this.panelFilterLibrary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterLibrary.Location = new System.Drawing.Point(10, 27);
            this.panelFilterLibrary.Name = "panelFilterLibrary";
            this.panelFilterLibrary.Padding = new System.Windows.Forms.Padding(10);
            this.panelFilterLibrary.Size = new System.Drawing.Size(422, 205);
            this.panelFilterLibrary.TabIndex = 0;
            //
            // opticalFilterInfoControlFilterLibrary
            //
            this.opticalFilterInfoControlFilterLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            opticalFilter2.GuidID = new System.Guid("00000000-0000-0000-0000-000000000000");
            opticalFilter2.PartNumber = "";
            opticalFilter2.PassBandMax = 0;
            opticalFilter2.PassBandMin = 0;
            opticalFilter2.ProductName = "";
            opticalFilter2.Supplier = "";
            opticalFilter2.Type = IXRANEX.Illumination.OpticalFilterType.None;
            this.opticalFilterInfoControlFilterLibrary.Filter = opticalFilter2;
            this.opticalFilterInfoControlFilterLibrary.Location = new System.Drawing.Point(10, 31);
            this.opticalFilterInfoControlFilterLibrary.Name = "opticalFilterInfoControlFilterLibrary";
            this.opticalFilterInfoControlFilterLibrary.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.opticalFilterInfoControlFilterLibrary.Size = new System.Drawing.Size(400, 162);
            this.opticalFilterInfoControlFilterLibrary.TabIndex = 1;
            //
            // comboBoxFilterLibrary
            //
            this.comboBoxFilterLibrary.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxFilterLibrary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilterLibrary.FormattingEnabled = true;
            this.comboBoxFilterLibrary.Location = new System.Drawing.Point(10, 10);
            this.comboBoxFilterLibrary.Name = "comboBoxFilterLibrary";
            this.comboBoxFilterLibrary.Size = new System.Drawing.Size(400, 21);
            this.comboBoxFilterLibrary.TabIndex = 0;
            this.comboBoxFilterLibrary.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilterLibrary_SelectedIndexChanged);
            //
            // radioButtonFilterLibrary
            //
            this.radioButtonFilterLibrary.AutoSize = true;
            this.radioButtonFilterLibrary.Checked = true;
            this.radioButtonFilterLibrary.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioButtonFilterLibrary.Location = new System.Drawing.Point(10, 10);
            this.radioButtonFilterLibrary.Name = "radioButtonFilterLibrary";
            this.radioButtonFilterLibrary.Size = new System.Drawing.Size(422, 17);
            this.radioButtonFilterLibrary.TabIndex = 1;
            this.radioButtonFilterLibrary.TabStop = true;
            this.radioButtonFilterLibrary.Text = "Filter Library:";
            this.radioButtonFilterLibrary.UseVisualStyleBackColor = true;
            this.radioButtonFilterLibrary.CheckedChanged += new System.EventHandler(this.radioButtonFilterLibrary_CheckedChanged);
            //
            // panelFilterSelected
            //
            this.panelFilterSelected.Controls.Add(this.panelFilterOuter);
            this.panelFilterSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFilterSelected.Location = new System.Drawing.Point(442, 0);
            this.panelFilterSelected.Name = "panelFilterSelected";
            this.panelFilterSelected.Size = new System.Drawing.Size(478, 452);
            this.panelFilterSelected.TabIndex = 1;
            //
            // panelFilterOuter
            //
            this.panelFilterOuter.Controls.Add(this.panelFilter);
            this.panelFilterOuter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterOuter.Location = new System.Drawing.Point(0, 0);
            this.panelFilterOuter.Name = "panelFilterOuter";
            this.panelFilterOuter.Padding = new System.Windows.Forms.Padding(10);
            this.panelFilterOuter.Size = new System.Drawing.Size(478, 201);
            this.panelFilterOuter.TabIndex = 4;
            //
            // panelFilter
            //
            this.panelFilter.Controls.Add(this.panelFilterInfo);
            this.panelFilter.Controls.Add(this.panelFilterSet);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFilter.Location = new System.Drawing.Point(10, 10);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(458, 181);
            this.panelFilter.TabIndex = 1;
            //
            // panelFilterInfo
            //
            this.panelFilterInfo.Controls.Add(this.opticalFilterInfoControl);
            this.panelFilterInfo.Controls.Add(this.comboBoxFilterPosition);
            this.panelFilterInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFilterInfo.Location = new System.Drawing.Point(57, 0);
            this.panelFilterInfo.Name = "panelFilterInfo";
            this.panelFilterInfo.Size = new System.Drawing.Size(401, 181);
            this.panelFilterInfo.TabIndex = 0;
            //
            // opticalFilterInfoControl
            //
            this.opticalFilterInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            opticalFilter3.GuidID = new System.Guid("00000000-0000-0000-0000-000000000000");
            opticalFilter3.PartNumber = "";
            opticalFilter3.PassBandMax = 0;
            opticalFilter3.PassBandMin = 0;
            opticalFilter3.ProductName = "";
            opticalFilter3.Supplier = "";
            opticalFilter3.Type = IXRANEX.Illumination.OpticalFilterType.None;
            this.opticalFilterInfoControl.Filter = opticalFilter3;
            this.opticalFilterInfoControl.Location = new System.Drawing.Point(0, 21);
            this.opticalFilterInfoControl.Name = "opticalFilterInfoControl";
            this.opticalFilterInfoControl.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.opticalFilterInfoControl.Size = new System.Drawing.Size(401, 160);
            this.opticalFilterInfoControl.TabIndex = 2;
            //
            // comboBoxFilterPosition
            //
            this.comboBoxFilterPosition.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxFilterPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilterPosition.FormattingEnabled = true;
            this.comboBoxFilterPosition.Location = new System.Drawing.Point(0, 0);
            this.comboBoxFilterPosition.Name = "comboBoxFilterPosition";
            this.comboBoxFilterPosition.Size = new System.Drawing.Size(401, 21);
            this.comboBoxFilterPosition.TabIndex = 3;
            this.comboBoxFilterPosition.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilterPosition_SelectedIndexChanged);
            //
            // panelFilterSet
            //
            this.panelFilterSet.Controls.Add(this.buttonFilterSet);
            this.panelFilterSet.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelFilterSet.Location = new System.Drawing.Point(0, 0);
            this.panelFilterSet.Name = "panelFilterSet";
            this.panelFilterSet.Size = new System.Drawing.Size(57, 181);
            this.panelFilterSet.TabIndex = 0;
            //
            // buttonFilterSet
            //
            this.buttonFilterSet.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFilterSet.Location = new System.Drawing.Point(3, 73);
            this.buttonFilterSet.Name = "buttonFilterSet";
            this.buttonFilterSet.Size = new System.Drawing.Size(51, 23);
            this.buttonFilterSet.TabIndex = 0;
            this.buttonFilterSet.Text = "Set >>";
            this.buttonFilterSet.UseVisualStyleBackColor = true;
            this.buttonFilterSet.Click += new System.EventHandler(this.buttonFilterSet_Click);
            //
            // panelButtons
            //
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 452);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(920, 48);
            this.panelButtons.TabIndex = 2;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(752, 13);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(833, 13);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // OpticalFilterConfigurationForm
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(920, 500);
            this.Controls.Add(this.panelFilterSelected);
            this.Controls.Add(this.panelFilterSelection);
            this.Controls.Add(this.panelButtons);
            this.Name = "OpticalFilterConfigurationForm";
            this.Text = "Filter Configuration";
            this.panelFilterSelection.ResumeLayout(false);
            this.panelFilterSelection.PerformLayout();
            this.panelNewFilter.ResumeLayout(false);
            this.panelFilterLibrary.ResumeLayout(false);
            this.panelFilterSelected.ResumeLayout(false);
            this.panelFilterOuter.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelFilterInfo.ResumeLayout(false);
            this.panelFilterSet.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFilterSelection;
        private System.Windows.Forms.Panel panelNewFilter;
        private System.Windows.Forms.RadioButton radioButtonNewFilter;
        private System.Windows.Forms.Panel panelFilterLibrary;
        private System.Windows.Forms.ComboBox comboBoxFilterLibrary;
        private System.Windows.Forms.RadioButton radioButtonFilterLibrary;
        private OpticalFilterInfoControl opticalFilterInfoControlFilterLibrary;
        private OpticalFilterInfoControl opticalFilterInfoControlNewFilter;
        private System.Windows.Forms.Panel panelFilterSelected;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panelFilterOuter;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.Panel panelFilterInfo;
        private OpticalFilterInfoControl opticalFilterInfoControl;
        private System.Windows.Forms.ComboBox comboBoxFilterPosition;
        private System.Windows.Forms.Panel panelFilterSet;
        private System.Windows.Forms.Button buttonFilterSet;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
