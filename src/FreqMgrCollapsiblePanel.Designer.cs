namespace SDRSharp.FreqMgr
{
    partial class FreqMgrCollapsiblePanel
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
            this.stationLabel = new System.Windows.Forms.Label();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.groupList = new System.Windows.Forms.ComboBox();
            this.addGroupButton = new System.Windows.Forms.Button();
            this.browseButton = new System.Windows.Forms.Button();
            this.configButton = new System.Windows.Forms.Button();
            this.scanButton = new System.Windows.Forms.Button();
            this.targetLevel = new System.Windows.Forms.NumericUpDown();
            this.targetLabel = new System.Windows.Forms.Label();
            this.meter = new SDRSharp.FreqMgr.SignalStrengthIndicator();
            this.statusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.targetLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // stationLabel
            // 
            this.stationLabel.Location = new System.Drawing.Point(3, 3);
            this.stationLabel.Name = "stationLabel";
            this.stationLabel.Size = new System.Drawing.Size(224, 30);
            this.stationLabel.TabIndex = 0;
            this.stationLabel.AutoEllipsis = true;
            // 
            // descriptionBox
            // 
            this.descriptionBox.Location = new System.Drawing.Point(3, 36);
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.Size = new System.Drawing.Size(160, 20);
            this.descriptionBox.TabIndex = 1;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(168, 35);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(59, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "&Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // groupList
            // 
            this.groupList.Location = new System.Drawing.Point(3, 63);
            this.groupList.Name = "groupList";
            this.groupList.Size = new System.Drawing.Size(160, 21);
            this.groupList.TabIndex = 3;
            this.groupList.SelectedIndexChanged += new System.EventHandler(this.GroupListSelectedIndexChanged);
            // 
            // addGroupButton
            // 
            this.addGroupButton.Location = new System.Drawing.Point(168, 62);
            this.addGroupButton.Name = "addGroupButton";
            this.addGroupButton.Size = new System.Drawing.Size(59, 23);
            this.addGroupButton.TabIndex = 4;
            this.addGroupButton.Text = "Add &Group";
            this.addGroupButton.UseVisualStyleBackColor = true;
            this.addGroupButton.Click += new System.EventHandler(this.AddGroupButtonClick);
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(3, 90);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(78, 23);
            this.browseButton.TabIndex = 5;
            this.browseButton.Text = "&Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.BrowseButtonClick);
            // 
            // configButton
            // 
            this.configButton.Location = new System.Drawing.Point(87, 90);
            this.configButton.Name = "configButton";
            this.configButton.Size = new System.Drawing.Size(90, 23);
            this.configButton.TabIndex = 6;
            this.configButton.Text = "Scan &Config";
            this.configButton.UseVisualStyleBackColor = true;
            this.configButton.Click += new System.EventHandler(this.ConfigButtonClick);
            // 
            // scanButton
            // 
            this.scanButton.Location = new System.Drawing.Point(3, 119);
            this.scanButton.Name = "scanButton";
            this.scanButton.Size = new System.Drawing.Size(78, 23);
            this.scanButton.TabIndex = 7;
            this.scanButton.Text = "Sca&n";
            this.scanButton.UseVisualStyleBackColor = true;
            this.scanButton.Click += new System.EventHandler(this.ScanButtonClick);
            // 
            // targetLevel
            // 
            this.targetLevel.Location = new System.Drawing.Point(87, 120);
            this.targetLevel.Name = "targetLevel";
            this.targetLevel.Size = new System.Drawing.Size(50, 20);
            this.targetLevel.TabIndex = 8;
            this.targetLevel.Minimum = new decimal(new int[] {
            130,
            0,
            0,
            -2147483648});
            this.targetLevel.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.targetLevel.Value = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this.targetLevel.ValueChanged += new System.EventHandler(this.TargetLevelValueChanged);
            // 
            // targetLabel
            // 
            this.targetLabel.Location = new System.Drawing.Point(141, 123);
            this.targetLabel.Name = "targetLabel";
            this.targetLabel.Size = new System.Drawing.Size(86, 13);
            this.targetLabel.TabIndex = 9;
            this.targetLabel.Text = "Target dB";
            // 
            // meter
            // 
            this.meter.Location = new System.Drawing.Point(3, 148);
            this.meter.Name = "meter";
            this.meter.Size = new System.Drawing.Size(198, 25);
            this.meter.TabIndex = 10;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(3, 178);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(224, 30);
            this.statusLabel.TabIndex = 11;
            // 
            // FreqMgrCollapsiblePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stationLabel);
            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.groupList);
            this.Controls.Add(this.addGroupButton);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.configButton);
            this.Controls.Add(this.scanButton);
            this.Controls.Add(this.targetLevel);
            this.Controls.Add(this.targetLabel);
            this.Controls.Add(this.meter);
            this.Controls.Add(this.statusLabel);
            this.Name = "FreqMgrCollapsiblePanel";
            this.Size = new System.Drawing.Size(230, 210);
            ((System.ComponentModel.ISupportInitialize)(this.targetLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label stationLabel;
        private System.Windows.Forms.TextBox descriptionBox;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.ComboBox groupList;
        private System.Windows.Forms.Button addGroupButton;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button configButton;
        private System.Windows.Forms.Button scanButton;
        private System.Windows.Forms.NumericUpDown targetLevel;
        private System.Windows.Forms.Label targetLabel;
        private SDRSharp.FreqMgr.SignalStrengthIndicator meter;
        private System.Windows.Forms.Label statusLabel;
    }
}
