namespace SDRSharp.FreqMgr
{
    partial class ScannerConfig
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
            this.components = new System.ComponentModel.Container();
            this.saveButton = new System.Windows.Forms.Button();
            this.validationError = new System.Windows.Forms.ErrorProvider(this.components);
            this.scanConfigTabControl = new System.Windows.Forms.TabControl();
            this.tabRules = new System.Windows.Forms.TabPage();
            this.watchdogSkipSeconds = new System.Windows.Forms.NumericUpDown();
            this.lockFreqOnWatchdogElapsed = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.watchdogEnable = new System.Windows.Forms.CheckBox();
            this.showScannerDecisions = new System.Windows.Forms.CheckBox();
            this.updateDateTime = new System.Windows.Forms.CheckBox();
            this.muteAudio = new System.Windows.Forms.CheckBox();
            this.snapToStepSize = new System.Windows.Forms.CheckBox();
            this.tabPerformance = new System.Windows.Forms.TabPage();
            this.trackPct = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.trackPctBar = new System.Windows.Forms.TrackBar();
            this.label8 = new System.Windows.Forms.Label();
            this.afrUseFilterBw = new System.Windows.Forms.RadioButton();
            this.afrUseStepSize = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.scanDelayMs = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.scanCurrentRadioSettleMs = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.scanRadioSettleMs = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.validationError)).BeginInit();
            this.scanConfigTabControl.SuspendLayout();
            this.tabRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watchdogSkipSeconds)).BeginInit();
            this.tabPerformance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackPctBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanDelayMs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanRadioSettleMs)).BeginInit();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(124, 339);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "&Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // validationError
            // 
            this.validationError.ContainerControl = this;
            // 
            // scanConfigTabControl
            // 
            this.scanConfigTabControl.Controls.Add(this.tabRules);
            this.scanConfigTabControl.Controls.Add(this.tabPerformance);
            this.scanConfigTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.scanConfigTabControl.Location = new System.Drawing.Point(8, 8);
            this.scanConfigTabControl.Name = "scanConfigTabControl";
            this.scanConfigTabControl.SelectedIndex = 0;
            this.scanConfigTabControl.Size = new System.Drawing.Size(311, 322);
            this.scanConfigTabControl.TabIndex = 26;
            this.scanConfigTabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ScanConfigTabControlDrawItem);
            // 
            // tabRules
            // 
            this.tabRules.BackColor = System.Drawing.SystemColors.Control;
            this.tabRules.Controls.Add(this.watchdogSkipSeconds);
            this.tabRules.Controls.Add(this.lockFreqOnWatchdogElapsed);
            this.tabRules.Controls.Add(this.label1);
            this.tabRules.Controls.Add(this.watchdogEnable);
            this.tabRules.Controls.Add(this.showScannerDecisions);
            this.tabRules.Controls.Add(this.updateDateTime);
            this.tabRules.Controls.Add(this.muteAudio);
            this.tabRules.Controls.Add(this.snapToStepSize);
            this.tabRules.Location = new System.Drawing.Point(4, 22);
            this.tabRules.Name = "tabRules";
            this.tabRules.Padding = new System.Windows.Forms.Padding(3);
            this.tabRules.Size = new System.Drawing.Size(303, 296);
            this.tabRules.TabIndex = 0;
            this.tabRules.Text = "Rules";
            // 
            // watchdogSkipSeconds
            // 
            this.watchdogSkipSeconds.Enabled = false;
            this.watchdogSkipSeconds.Location = new System.Drawing.Point(238, 141);
            this.watchdogSkipSeconds.Name = "watchdogSkipSeconds";
            this.watchdogSkipSeconds.Size = new System.Drawing.Size(40, 20);
            this.watchdogSkipSeconds.TabIndex = 29;
            this.watchdogSkipSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lockFreqOnWatchdogElapsed
            // 
            this.lockFreqOnWatchdogElapsed.AutoSize = true;
            this.lockFreqOnWatchdogElapsed.Enabled = false;
            this.lockFreqOnWatchdogElapsed.Location = new System.Drawing.Point(32, 163);
            this.lockFreqOnWatchdogElapsed.Name = "lockFreqOnWatchdogElapsed";
            this.lockFreqOnWatchdogElapsed.Size = new System.Drawing.Size(238, 17);
            this.lockFreqOnWatchdogElapsed.TabIndex = 30;
            this.lockFreqOnWatchdogElapsed.Text = "Lock out a frequency if the watchdog skips it";
            this.lockFreqOnWatchdogElapsed.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(29, 143);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(212, 17);
            this.label1.TabIndex = 28;
            this.label1.Text = "Skip a frequency after this many seconds";
            // 
            // watchdogEnable
            // 
            this.watchdogEnable.AutoSize = true;
            this.watchdogEnable.Location = new System.Drawing.Point(13, 124);
            this.watchdogEnable.Name = "watchdogEnable";
            this.watchdogEnable.Size = new System.Drawing.Size(134, 17);
            this.watchdogEnable.TabIndex = 27;
            this.watchdogEnable.Text = "Enable watchdog timer";
            this.watchdogEnable.UseVisualStyleBackColor = true;
            this.watchdogEnable.CheckedChanged += new System.EventHandler(this.WatchdogEnableCheckedChanged);
            // 
            // showScannerDecisions
            // 
            this.showScannerDecisions.Location = new System.Drawing.Point(13, 83);
            this.showScannerDecisions.Name = "showScannerDecisions";
            this.showScannerDecisions.Size = new System.Drawing.Size(262, 35);
            this.showScannerDecisions.TabIndex = 26;
            this.showScannerDecisions.Text = "Show scanner decisions in a separate window (this setting is not saved)";
            this.showScannerDecisions.UseVisualStyleBackColor = true;
            // 
            // updateDateTime
            // 
            this.updateDateTime.AutoSize = true;
            this.updateDateTime.Location = new System.Drawing.Point(13, 60);
            this.updateDateTime.Name = "updateDateTime";
            this.updateDateTime.Size = new System.Drawing.Size(231, 17);
            this.updateDateTime.TabIndex = 15;
            this.updateDateTime.Text = "Update a frequency\'s Date when monitored";
            this.updateDateTime.UseVisualStyleBackColor = true;
            // 
            // muteAudio
            // 
            this.muteAudio.AutoSize = true;
            this.muteAudio.Location = new System.Drawing.Point(13, 37);
            this.muteAudio.Name = "muteAudio";
            this.muteAudio.Size = new System.Drawing.Size(154, 17);
            this.muteAudio.TabIndex = 14;
            this.muteAudio.Text = "Mute audio when scanning";
            this.muteAudio.UseVisualStyleBackColor = true;
            // 
            // snapToStepSize
            // 
            this.snapToStepSize.AutoSize = true;
            this.snapToStepSize.Location = new System.Drawing.Point(13, 14);
            this.snapToStepSize.Name = "snapToStepSize";
            this.snapToStepSize.Size = new System.Drawing.Size(134, 17);
            this.snapToStepSize.TabIndex = 0;
            this.snapToStepSize.Text = "Snap to next Step Size";
            this.snapToStepSize.UseVisualStyleBackColor = true;
            // 
            // tabPerformance
            // 
            this.tabPerformance.BackColor = System.Drawing.SystemColors.Control;
            this.tabPerformance.Controls.Add(this.trackPct);
            this.tabPerformance.Controls.Add(this.label10);
            this.tabPerformance.Controls.Add(this.label11);
            this.tabPerformance.Controls.Add(this.trackPctBar);
            this.tabPerformance.Controls.Add(this.label8);
            this.tabPerformance.Controls.Add(this.afrUseFilterBw);
            this.tabPerformance.Controls.Add(this.afrUseStepSize);
            this.tabPerformance.Controls.Add(this.label5);
            this.tabPerformance.Controls.Add(this.label2);
            this.tabPerformance.Controls.Add(this.scanDelayMs);
            this.tabPerformance.Controls.Add(this.label3);
            this.tabPerformance.Controls.Add(this.scanCurrentRadioSettleMs);
            this.tabPerformance.Controls.Add(this.label7);
            this.tabPerformance.Controls.Add(this.label6);
            this.tabPerformance.Controls.Add(this.label4);
            this.tabPerformance.Controls.Add(this.scanRadioSettleMs);
            this.tabPerformance.Location = new System.Drawing.Point(4, 22);
            this.tabPerformance.Name = "tabPerformance";
            this.tabPerformance.Padding = new System.Windows.Forms.Padding(3);
            this.tabPerformance.Size = new System.Drawing.Size(303, 296);
            this.tabPerformance.TabIndex = 1;
            this.tabPerformance.Text = "Performance";
            // 
            // trackPct
            // 
            this.trackPct.Location = new System.Drawing.Point(142, 270);
            this.trackPct.Name = "trackPct";
            this.trackPct.Size = new System.Drawing.Size(40, 12);
            this.trackPct.TabIndex = 38;
            this.trackPct.Text = "1%";
            this.trackPct.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.SystemColors.Control;
            this.label10.Location = new System.Drawing.Point(237, 269);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(39, 13);
            this.label10.TabIndex = 37;
            this.label10.Text = "100%";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(40, 269);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 12);
            this.label11.TabIndex = 36;
            this.label11.Text = "0%";
            // 
            // trackPctBar
            // 
            this.trackPctBar.LargeChange = 10;
            this.trackPctBar.Location = new System.Drawing.Point(35, 241);
            this.trackPctBar.Margin = new System.Windows.Forms.Padding(0);
            this.trackPctBar.Maximum = 100;
            this.trackPctBar.Name = "trackPctBar";
            this.trackPctBar.Size = new System.Drawing.Size(245, 45);
            this.trackPctBar.SmallChange = 5;
            this.trackPctBar.TabIndex = 35;
            this.trackPctBar.TickFrequency = 50;
            this.trackPctBar.Value = 1;
            this.trackPctBar.ValueChanged += new System.EventHandler(this.TrackPctBarValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(41, 224);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(222, 13);
            this.label8.TabIndex = 34;
            this.label8.Text = "Limit measuring area width to this percentage:";
            // 
            // afrUseFilterBw
            // 
            this.afrUseFilterBw.AutoSize = true;
            this.afrUseFilterBw.Location = new System.Drawing.Point(44, 199);
            this.afrUseFilterBw.Name = "afrUseFilterBw";
            this.afrUseFilterBw.Size = new System.Drawing.Size(100, 17);
            this.afrUseFilterBw.TabIndex = 33;
            this.afrUseFilterBw.TabStop = true;
            this.afrUseFilterBw.Text = "Filter Bandwidth";
            this.afrUseFilterBw.UseVisualStyleBackColor = true;
            // 
            // afrUseStepSize
            // 
            this.afrUseStepSize.AutoSize = true;
            this.afrUseStepSize.Location = new System.Drawing.Point(44, 178);
            this.afrUseStepSize.Name = "afrUseStepSize";
            this.afrUseStepSize.Size = new System.Drawing.Size(70, 17);
            this.afrUseStepSize.TabIndex = 32;
            this.afrUseStepSize.TabStop = true;
            this.afrUseStepSize.Text = "Step Size";
            this.afrUseStepSize.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 162);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(265, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "After tuning a frequency, measure signal strength using";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(153, 13);
            this.label2.TabIndex = 30;
            this.label2.Text = "Adjacent Frequency Rejection:";
            // 
            // scanDelayMs
            // 
            this.scanDelayMs.Location = new System.Drawing.Point(226, 99);
            this.scanDelayMs.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.scanDelayMs.Name = "scanDelayMs";
            this.scanDelayMs.Size = new System.Drawing.Size(50, 20);
            this.scanDelayMs.TabIndex = 29;
            this.scanDelayMs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 95);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(206, 29);
            this.label3.TabIndex = 28;
            this.label3.Text = "Slow down scanning by pausing this many milliseconds between frequencies";
            // 
            // scanCurrentRadioSettleMs
            // 
            this.scanCurrentRadioSettleMs.Location = new System.Drawing.Point(133, 61);
            this.scanCurrentRadioSettleMs.Name = "scanCurrentRadioSettleMs";
            this.scanCurrentRadioSettleMs.Size = new System.Drawing.Size(31, 12);
            this.scanCurrentRadioSettleMs.TabIndex = 27;
            this.scanCurrentRadioSettleMs.Text = "1";
            this.scanCurrentRadioSettleMs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.Control;
            this.label7.Location = new System.Drawing.Point(247, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 12);
            this.label7.TabIndex = 26;
            this.label7.Text = "Slower";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(11, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 12);
            this.label6.TabIndex = 25;
            this.label6.Text = "Faster";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(162, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Radio Settle Time in Milliseconds";
            // 
            // scanRadioSettleMs
            // 
            this.scanRadioSettleMs.LargeChange = 10;
            this.scanRadioSettleMs.Location = new System.Drawing.Point(6, 32);
            this.scanRadioSettleMs.Margin = new System.Windows.Forms.Padding(0);
            this.scanRadioSettleMs.Maximum = 1000;
            this.scanRadioSettleMs.Name = "scanRadioSettleMs";
            this.scanRadioSettleMs.Size = new System.Drawing.Size(285, 45);
            this.scanRadioSettleMs.TabIndex = 23;
            this.scanRadioSettleMs.TickFrequency = 50;
            this.scanRadioSettleMs.Value = 1;
            this.scanRadioSettleMs.ValueChanged += new System.EventHandler(this.ScanRadioSettleMsValueChanged);
            // 
            // ScannerConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(330, 372);
            this.Controls.Add(this.scanConfigTabControl);
            this.Controls.Add(this.saveButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScannerConfig";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scanner Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.validationError)).EndInit();
            this.scanConfigTabControl.ResumeLayout(false);
            this.tabRules.ResumeLayout(false);
            this.tabRules.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watchdogSkipSeconds)).EndInit();
            this.tabPerformance.ResumeLayout(false);
            this.tabPerformance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackPctBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanDelayMs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanRadioSettleMs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.ErrorProvider validationError;
        private System.Windows.Forms.TabControl scanConfigTabControl;
        private System.Windows.Forms.TabPage tabRules;
        private System.Windows.Forms.CheckBox snapToStepSize;
        private System.Windows.Forms.TabPage tabPerformance;
        private System.Windows.Forms.CheckBox updateDateTime;
        private System.Windows.Forms.CheckBox muteAudio;
        private System.Windows.Forms.NumericUpDown watchdogSkipSeconds;
        private System.Windows.Forms.CheckBox lockFreqOnWatchdogElapsed;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox watchdogEnable;
        private System.Windows.Forms.CheckBox showScannerDecisions;
        private System.Windows.Forms.NumericUpDown scanDelayMs;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label scanCurrentRadioSettleMs;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TrackBar scanRadioSettleMs;
        private System.Windows.Forms.RadioButton afrUseStepSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label trackPct;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TrackBar trackPctBar;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton afrUseFilterBw;
    }
}
