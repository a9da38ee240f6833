namespace SDRSharp.FreqMgr
{
    sealed partial class Edit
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
            this.validationError = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.frequency = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.center = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.description = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.modeList = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.protocol = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.callSign = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.service = new System.Windows.Forms.TextBox();
            this.shiftEnabled = new System.Windows.Forms.CheckBox();
            this.shift = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.filterTypeList = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.filterBandwidth = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.filterOrder = new System.Windows.Forms.TextBox();
            this.squelchEnabled = new System.Windows.Forms.CheckBox();
            this.squelch = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cwShift = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.notes = new System.Windows.Forms.TextBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.validationError)).BeginInit();
            this.SuspendLayout();
            // 
            // validationError
            // 
            this.validationError.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "&Frequency";
            // 
            // frequency
            // 
            this.frequency.Location = new System.Drawing.Point(100, 12);
            this.frequency.Name = "frequency";
            this.frequency.Size = new System.Drawing.Size(160, 20);
            this.frequency.TabIndex = 1;
            this.frequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "&Center";
            // 
            // center
            // 
            this.center.Location = new System.Drawing.Point(100, 39);
            this.center.Name = "center";
            this.center.Size = new System.Drawing.Size(160, 20);
            this.center.TabIndex = 3;
            this.center.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "&Description";
            // 
            // description
            // 
            this.description.Location = new System.Drawing.Point(100, 66);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(160, 20);
            this.description.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "&Mode";
            // 
            // modeList
            // 
            this.modeList.Location = new System.Drawing.Point(100, 93);
            this.modeList.Name = "modeList";
            this.modeList.Size = new System.Drawing.Size(160, 20);
            this.modeList.TabIndex = 7;
            this.modeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "&Protocol";
            // 
            // protocol
            // 
            this.protocol.Location = new System.Drawing.Point(100, 120);
            this.protocol.Name = "protocol";
            this.protocol.Size = new System.Drawing.Size(160, 20);
            this.protocol.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Call &Sign";
            // 
            // callSign
            // 
            this.callSign.Location = new System.Drawing.Point(100, 147);
            this.callSign.Name = "callSign";
            this.callSign.Size = new System.Drawing.Size(160, 20);
            this.callSign.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 177);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Se&rvice";
            // 
            // service
            // 
            this.service.Location = new System.Drawing.Point(100, 174);
            this.service.Name = "service";
            this.service.Size = new System.Drawing.Size(160, 20);
            this.service.TabIndex = 13;
            // 
            // shiftEnabled
            // 
            this.shiftEnabled.Location = new System.Drawing.Point(280, 15);
            this.shiftEnabled.Name = "shiftEnabled";
            this.shiftEnabled.Size = new System.Drawing.Size(95, 17);
            this.shiftEnabled.TabIndex = 14;
            this.shiftEnabled.Text = "S&hift";
            this.shiftEnabled.UseVisualStyleBackColor = true;
            // 
            // shift
            // 
            this.shift.Location = new System.Drawing.Point(385, 12);
            this.shift.Name = "shift";
            this.shift.Size = new System.Drawing.Size(120, 20);
            this.shift.TabIndex = 15;
            this.shift.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(280, 42);
            this.label8.Name = "label8";
            this.label8.TabIndex = 16;
            this.label8.Text = "Filter &Type";
            // 
            // filterTypeList
            // 
            this.filterTypeList.Location = new System.Drawing.Point(385, 39);
            this.filterTypeList.Name = "filterTypeList";
            this.filterTypeList.Size = new System.Drawing.Size(120, 20);
            this.filterTypeList.TabIndex = 17;
            this.filterTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(280, 69);
            this.label9.Name = "label9";
            this.label9.TabIndex = 18;
            this.label9.Text = "Filter &Bandwidth";
            // 
            // filterBandwidth
            // 
            this.filterBandwidth.Location = new System.Drawing.Point(385, 66);
            this.filterBandwidth.Name = "filterBandwidth";
            this.filterBandwidth.Size = new System.Drawing.Size(120, 20);
            this.filterBandwidth.TabIndex = 19;
            this.filterBandwidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(280, 96);
            this.label10.Name = "label10";
            this.label10.TabIndex = 20;
            this.label10.Text = "Filter &Order";
            // 
            // filterOrder
            // 
            this.filterOrder.Location = new System.Drawing.Point(385, 93);
            this.filterOrder.Name = "filterOrder";
            this.filterOrder.Size = new System.Drawing.Size(120, 20);
            this.filterOrder.TabIndex = 21;
            this.filterOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // squelchEnabled
            // 
            this.squelchEnabled.Location = new System.Drawing.Point(280, 123);
            this.squelchEnabled.Name = "squelchEnabled";
            this.squelchEnabled.Size = new System.Drawing.Size(95, 17);
            this.squelchEnabled.TabIndex = 22;
            this.squelchEnabled.Text = "S&quelch";
            this.squelchEnabled.UseVisualStyleBackColor = true;
            // 
            // squelch
            // 
            this.squelch.Location = new System.Drawing.Point(385, 120);
            this.squelch.Name = "squelch";
            this.squelch.Size = new System.Drawing.Size(120, 20);
            this.squelch.TabIndex = 23;
            this.squelch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(280, 150);
            this.label11.Name = "label11";
            this.label11.TabIndex = 24;
            this.label11.Text = "C&W Shift";
            // 
            // cwShift
            // 
            this.cwShift.Location = new System.Drawing.Point(385, 147);
            this.cwShift.Name = "cwShift";
            this.cwShift.Size = new System.Drawing.Size(120, 20);
            this.cwShift.TabIndex = 25;
            this.cwShift.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 204);
            this.label12.Name = "label12";
            this.label12.TabIndex = 26;
            this.label12.Text = "&Notes";
            // 
            // notes
            // 
            this.notes.Location = new System.Drawing.Point(100, 201);
            this.notes.Name = "notes";
            this.notes.Size = new System.Drawing.Size(405, 60);
            this.notes.TabIndex = 27;
            this.notes.Multiline = true;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(349, 282);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 28;
            this.saveButton.Text = "&Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(430, 282);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 29;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // Edit
            // 
            this.AcceptButton = this.saveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(522, 317);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.frequency);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.center);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.description);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.modeList);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.protocol);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.callSign);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.service);
            this.Controls.Add(this.shiftEnabled);
            this.Controls.Add(this.shift);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.filterTypeList);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.filterBandwidth);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.filterOrder);
            this.Controls.Add(this.squelchEnabled);
            this.Controls.Add(this.squelch);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cwShift);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.notes);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Edit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Frequency";
            ((System.ComponentModel.ISupportInitialize)(this.validationError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ErrorProvider validationError;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox frequency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox center;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox description;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox modeList;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox protocol;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox callSign;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox service;
        private System.Windows.Forms.CheckBox shiftEnabled;
        private System.Windows.Forms.TextBox shift;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox filterTypeList;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox filterBandwidth;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox filterOrder;
        private System.Windows.Forms.CheckBox squelchEnabled;
        private System.Windows.Forms.TextBox squelch;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox cwShift;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox notes;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
