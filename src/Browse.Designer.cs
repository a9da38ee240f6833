namespace SDRSharp.FreqMgr {
    sealed partial class Browse {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Browse));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.filterFlagsList = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            this.liveTrack = new System.Windows.Forms.CheckBox();
            this.groupList = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.editButton = new System.Windows.Forms.Button();
            this.clearFilterButton = new System.Windows.Forms.Button();
            this.filterText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.deleteButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.sendToRadioButton = new System.Windows.Forms.Button();
            this.dgvEditMenu = new System.Windows.Forms.ContextMenu();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuFlagged = new System.Windows.Forms.MenuItem();
            this.menuLocked = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuGroupAdd = new System.Windows.Forms.MenuItem();
            this.menuGroupRemove = new System.Windows.Forms.MenuItem();
            this.dgv = new SDRSharp.FreqMgr.FreqMgrDataGridView();
            this.clearGroupButton = new System.Windows.Forms.Button();
            this.clearFlagLockButton = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 444);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(816, 100);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.clearFlagLockButton);
            this.panel2.Controls.Add(this.clearGroupButton);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.filterFlagsList);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.refreshButton);
            this.panel2.Controls.Add(this.liveTrack);
            this.panel2.Controls.Add(this.groupList);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.editButton);
            this.panel2.Controls.Add(this.clearFilterButton);
            this.panel2.Controls.Add(this.filterText);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.deleteButton);
            this.panel2.Controls.Add(this.closeButton);
            this.panel2.Controls.Add(this.sendToRadioButton);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(816, 100);
            this.panel2.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(417, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(3, 71);
            this.label4.TabIndex = 6;
            // 
            // filterFlagsList
            // 
            this.filterFlagsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterFlagsList.FormattingEnabled = true;
            this.filterFlagsList.Items.AddRange(new object[] {
                NeitherText,
                "Flagged",
                "Locked"});
            this.filterFlagsList.Location = new System.Drawing.Point(571, 66);
            this.filterFlagsList.Name = "filterFlagsList";
            this.filterFlagsList.Size = new System.Drawing.Size(120, 21);
            this.filterFlagsList.TabIndex = 12;
            this.filterFlagsList.SelectedValueChanged += new System.EventHandler(this.FilterFlagsSelectedValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(429, 70);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(137, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "or Filter by Flagged/Locked";
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(211, 56);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(91, 23);
            this.refreshButton.TabIndex = 4;
            this.refreshButton.Text = "&Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.RefreshButtonClick);
            // 
            // liveTrack
            // 
            this.liveTrack.Appearance = System.Windows.Forms.Appearance.Button;
            this.liveTrack.Checked = true;
            this.liveTrack.CheckState = System.Windows.Forms.CheckState.Checked;
            this.liveTrack.Location = new System.Drawing.Point(102, 25);
            this.liveTrack.Name = "liveTrack";
            this.liveTrack.Size = new System.Drawing.Size(91, 23);
            this.liveTrack.TabIndex = 0;
            this.liveTrack.Text = "&Live Track";
            this.liveTrack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.liveTrack.UseVisualStyleBackColor = true;
            this.liveTrack.CheckedChanged += new System.EventHandler(this.LiveTrackCheckChanged);
            // 
            // groupList
            // 
            this.groupList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupList.FormattingEnabled = true;
            this.groupList.Location = new System.Drawing.Point(523, 39);
            this.groupList.Name = "groupList";
            this.groupList.Size = new System.Drawing.Size(168, 21);
            this.groupList.TabIndex = 10;
            this.groupList.SelectedValueChanged += new System.EventHandler(this.GroupListSelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(429, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "or Filter by &Group";
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(211, 25);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(91, 23);
            this.editButton.TabIndex = 1;
            this.editButton.Text = "&Edit";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.EditButtonClick);
            // 
            // clearFilterButton
            // 
            this.clearFilterButton.Image = ((System.Drawing.Image)(resources.GetObject("clearFilterButton.Image")));
            this.clearFilterButton.Location = new System.Drawing.Point(695, 13);
            this.clearFilterButton.Name = "clearFilterButton";
            this.clearFilterButton.Size = new System.Drawing.Size(20, 20);
            this.clearFilterButton.TabIndex = 8;
            this.clearFilterButton.UseVisualStyleBackColor = true;
            this.clearFilterButton.Click += new System.EventHandler(this.ClearFilterButtonClick);
            // 
            // filterText
            // 
            this.filterText.Location = new System.Drawing.Point(523, 13);
            this.filterText.Name = "filterText";
            this.filterText.Size = new System.Drawing.Size(168, 20);
            this.filterText.TabIndex = 7;
            this.filterText.TextChanged += new System.EventHandler(this.FilterTextTextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(424, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "&Filter by Freq/Text";
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(318, 25);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(91, 23);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = "&Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.DeleteButtonClick);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(318, 56);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(91, 23);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // sendToRadioButton
            // 
            this.sendToRadioButton.Location = new System.Drawing.Point(102, 56);
            this.sendToRadioButton.Name = "sendToRadioButton";
            this.sendToRadioButton.Size = new System.Drawing.Size(91, 23);
            this.sendToRadioButton.TabIndex = 3;
            this.sendToRadioButton.Text = "&Send To Radio";
            this.sendToRadioButton.UseVisualStyleBackColor = true;
            this.sendToRadioButton.Click += new System.EventHandler(this.SendToRadioButtonClick);
            // 
            // dgvEditMenu
            // 
            this.dgvEditMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuEdit,
                this.menuDelete,
                this.menuItem1,
                this.menuFlagged,
                this.menuLocked,
                this.menuItem2,
                this.menuGroupAdd,
                this.menuGroupRemove});
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 0;
            this.menuEdit.Text = "&Edit";
            this.menuEdit.Click += new System.EventHandler(this.EditMenuClick);
            // 
            // menuDelete
            // 
            this.menuDelete.Index = 1;
            this.menuDelete.Text = "&Delete";
            this.menuDelete.Click += new System.EventHandler(this.DeleteMenuClick);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // menuFlagged
            // 
            this.menuFlagged.Index = 3;
            this.menuFlagged.Text = "Toggle &Flagged";
            this.menuFlagged.Click += new System.EventHandler(this.FlaggedMenuClick);
            // 
            // menuLocked
            // 
            this.menuLocked.Index = 4;
            this.menuLocked.Text = "Toggle &Locked Out";
            this.menuLocked.Click += new System.EventHandler(this.LockedMenuClick);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 5;
            this.menuItem2.Text = "-";
            // 
            // menuGroupAdd
            // 
            this.menuGroupAdd.Index = 6;
            this.menuGroupAdd.Text = "&Add to Group";
            // 
            // menuGroupRemove
            // 
            this.menuGroupRemove.Index = 7;
            this.menuGroupRemove.Text = "&Remove from Group";
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.CausesValidation = false;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgv.Location = new System.Drawing.Point(0, 0);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.ShowCellErrors = false;
            this.dgv.ShowCellToolTips = false;
            this.dgv.ShowEditingIcon = false;
            this.dgv.ShowRowErrors = false;
            this.dgv.Size = new System.Drawing.Size(816, 544);
            this.dgv.StandardTab = true;
            this.dgv.TabIndex = 0;
            this.dgv.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DgvCellMouseClick);
            this.dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DgvDataError);
            this.dgv.SelectionChanged += new System.EventHandler(this.DgvSelectionChanged);
            // 
            // clearGroupButton
            // 
            this.clearGroupButton.Image = ((System.Drawing.Image)(resources.GetObject("clearGroupButton.Image")));
            this.clearGroupButton.Location = new System.Drawing.Point(695, 39);
            this.clearGroupButton.Name = "clearGroupButton";
            this.clearGroupButton.Size = new System.Drawing.Size(20, 20);
            this.clearGroupButton.TabIndex = 13;
            this.clearGroupButton.UseVisualStyleBackColor = true;
            this.clearGroupButton.Click += new System.EventHandler(this.ClearGroupButtonClick);
            // 
            // clearFlagLockButton
            // 
            this.clearFlagLockButton.Image = ((System.Drawing.Image)(resources.GetObject("clearFlagLockButton.Image")));
            this.clearFlagLockButton.Location = new System.Drawing.Point(695, 66);
            this.clearFlagLockButton.Name = "clearFlagLockButton";
            this.clearFlagLockButton.Size = new System.Drawing.Size(20, 20);
            this.clearFlagLockButton.TabIndex = 14;
            this.clearFlagLockButton.UseVisualStyleBackColor = true;
            this.clearFlagLockButton.Click += new System.EventHandler(this.ClearFlagLockButtonClick);
            // 
            // Browse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 544);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dgv);
            this.Name = "Browse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = " Browse Frequencies";
            this.SizeChanged += new System.EventHandler(this.BrowseSizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private FreqMgrDataGridView dgv;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenu dgvEditMenu;
        private System.Windows.Forms.MenuItem menuEdit;
        private System.Windows.Forms.MenuItem menuGroupAdd;
        private System.Windows.Forms.MenuItem menuGroupRemove;
        private System.Windows.Forms.MenuItem menuDelete;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.CheckBox liveTrack;
        private System.Windows.Forms.ComboBox groupList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Button clearFilterButton;
        private System.Windows.Forms.TextBox filterText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button sendToRadioButton;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuFlagged;
        private System.Windows.Forms.MenuItem menuLocked;
        private System.Windows.Forms.ComboBox filterFlagsList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button clearFlagLockButton;
        private System.Windows.Forms.Button clearGroupButton;
    }
}
