namespace PlanetRiseSet
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.labelLocation = new System.Windows.Forms.Label();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.buttonSaveLocation = new System.Windows.Forms.Button();
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.labelKeido = new System.Windows.Forms.Label();
            this.textBoxKeido = new System.Windows.Forms.TextBox();
            this.labelIdo = new System.Windows.Forms.Label();
            this.textBoxIdo = new System.Windows.Forms.TextBox();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.labelGRS = new System.Windows.Forms.Label();
            this.dateTimePickerGRS = new System.Windows.Forms.DateTimePicker();
            this.buttonSaveGRS = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.dataGridViewBodies = new System.Windows.Forms.DataGridView();
            this.columnBody = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRise = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCulmination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAltitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDiameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnConstellation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnEvent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBodies)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(12, 15);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(43, 15);
            this.labelLocation.TabIndex = 0;
            this.labelLocation.Text = "観測地";
            // 
            // comboBoxLocation
            // 
            this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocation.Location = new System.Drawing.Point(70, 12);
            this.comboBoxLocation.Name = "comboBoxLocation";
            this.comboBoxLocation.Size = new System.Drawing.Size(130, 23);
            this.comboBoxLocation.TabIndex = 1;
            this.comboBoxLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocation_SelectedIndexChanged);
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(12, 47);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(31, 15);
            this.labelDate.TabIndex = 2;
            this.labelDate.Text = "日付";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDate.Location = new System.Drawing.Point(70, 43);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(130, 23);
            this.dateTimePickerDate.TabIndex = 3;
            this.dateTimePickerDate.ValueChanged += new System.EventHandler(this.dateTimePickerDate_ValueChanged);
            // 
            // buttonSaveLocation
            // 
            this.buttonSaveLocation.Location = new System.Drawing.Point(70, 75);
            this.buttonSaveLocation.Name = "buttonSaveLocation";
            this.buttonSaveLocation.Size = new System.Drawing.Size(130, 28);
            this.buttonSaveLocation.TabIndex = 4;
            this.buttonSaveLocation.Text = "場所を保存";
            this.buttonSaveLocation.UseVisualStyleBackColor = true;
            this.buttonSaveLocation.Click += new System.EventHandler(this.buttonSaveLocation_Click);
            // 
            // groupBoxSetting
            // 
            this.groupBoxSetting.Controls.Add(this.labelKeido);
            this.groupBoxSetting.Controls.Add(this.textBoxKeido);
            this.groupBoxSetting.Controls.Add(this.labelIdo);
            this.groupBoxSetting.Controls.Add(this.textBoxIdo);
            this.groupBoxSetting.Controls.Add(this.buttonRegister);
            this.groupBoxSetting.Controls.Add(this.labelGRS);
            this.groupBoxSetting.Controls.Add(this.dateTimePickerGRS);
            this.groupBoxSetting.Controls.Add(this.buttonSaveGRS);
            this.groupBoxSetting.Location = new System.Drawing.Point(230, 6);
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.Size = new System.Drawing.Size(560, 100);
            this.groupBoxSetting.TabIndex = 5;
            this.groupBoxSetting.TabStop = false;
            this.groupBoxSetting.Text = "設定";
            // 
            // labelKeido
            // 
            this.labelKeido.AutoSize = true;
            this.labelKeido.Location = new System.Drawing.Point(12, 27);
            this.labelKeido.Name = "labelKeido";
            this.labelKeido.Size = new System.Drawing.Size(31, 15);
            this.labelKeido.TabIndex = 0;
            this.labelKeido.Text = "経度";
            // 
            // textBoxKeido
            // 
            this.textBoxKeido.Location = new System.Drawing.Point(50, 24);
            this.textBoxKeido.Name = "textBoxKeido";
            this.textBoxKeido.Size = new System.Drawing.Size(90, 23);
            this.textBoxKeido.TabIndex = 1;
            // 
            // labelIdo
            // 
            this.labelIdo.AutoSize = true;
            this.labelIdo.Location = new System.Drawing.Point(150, 27);
            this.labelIdo.Name = "labelIdo";
            this.labelIdo.Size = new System.Drawing.Size(31, 15);
            this.labelIdo.TabIndex = 2;
            this.labelIdo.Text = "緯度";
            // 
            // textBoxIdo
            // 
            this.textBoxIdo.Location = new System.Drawing.Point(188, 24);
            this.textBoxIdo.Name = "textBoxIdo";
            this.textBoxIdo.Size = new System.Drawing.Size(90, 23);
            this.textBoxIdo.TabIndex = 3;
            // 
            // buttonRegister
            // 
            this.buttonRegister.Location = new System.Drawing.Point(290, 22);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(80, 28);
            this.buttonRegister.TabIndex = 4;
            this.buttonRegister.Text = "登録";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // labelGRS
            // 
            this.labelGRS.AutoSize = true;
            this.labelGRS.Location = new System.Drawing.Point(12, 65);
            this.labelGRS.Name = "labelGRS";
            this.labelGRS.Size = new System.Drawing.Size(79, 15);
            this.labelGRS.TabIndex = 5;
            this.labelGRS.Text = "大赤斑の正中";
            // 
            // dateTimePickerGRS
            // 
            this.dateTimePickerGRS.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dateTimePickerGRS.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerGRS.Location = new System.Drawing.Point(100, 61);
            this.dateTimePickerGRS.Name = "dateTimePickerGRS";
            this.dateTimePickerGRS.ShowUpDown = true;
            this.dateTimePickerGRS.Size = new System.Drawing.Size(178, 23);
            this.dateTimePickerGRS.TabIndex = 6;
            // 
            // buttonSaveGRS
            // 
            this.buttonSaveGRS.Location = new System.Drawing.Point(290, 58);
            this.buttonSaveGRS.Name = "buttonSaveGRS";
            this.buttonSaveGRS.Size = new System.Drawing.Size(110, 28);
            this.buttonSaveGRS.TabIndex = 7;
            this.buttonSaveGRS.Text = "大赤斑を保存";
            this.buttonSaveGRS.UseVisualStyleBackColor = true;
            this.buttonSaveGRS.Click += new System.EventHandler(this.buttonSaveGRS_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(810, 75);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(80, 28);
            this.buttonHelp.TabIndex = 6;
            this.buttonHelp.Text = "HELP";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // dataGridViewBodies
            // 
            this.dataGridViewBodies.AllowUserToAddRows = false;
            this.dataGridViewBodies.AllowUserToDeleteRows = false;
            this.dataGridViewBodies.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewBodies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnBody,
            this.columnRise,
            this.columnSet,
            this.columnCulmination,
            this.columnAltitude,
            this.columnMag,
            this.columnDiameter,
            this.columnRa,
            this.columnDec,
            this.columnConstellation,
            this.columnEvent});
            this.dataGridViewBodies.Location = new System.Drawing.Point(12, 115);
            this.dataGridViewBodies.Name = "dataGridViewBodies";
            this.dataGridViewBodies.ReadOnly = true;
            this.dataGridViewBodies.RowHeadersVisible = false;
            this.dataGridViewBodies.Size = new System.Drawing.Size(1100, 290);
            this.dataGridViewBodies.TabIndex = 7;
            // 
            // columnBody
            // 
            this.columnBody.HeaderText = "天体";
            this.columnBody.Name = "columnBody";
            this.columnBody.ReadOnly = true;
            // 
            // columnRise
            // 
            this.columnRise.HeaderText = "出";
            this.columnRise.Name = "columnRise";
            this.columnRise.ReadOnly = true;
            // 
            // columnSet
            // 
            this.columnSet.HeaderText = "入";
            this.columnSet.Name = "columnSet";
            this.columnSet.ReadOnly = true;
            // 
            // columnCulmination
            // 
            this.columnCulmination.HeaderText = "南中";
            this.columnCulmination.Name = "columnCulmination";
            this.columnCulmination.ReadOnly = true;
            // 
            // columnAltitude
            // 
            this.columnAltitude.HeaderText = "南中高度";
            this.columnAltitude.Name = "columnAltitude";
            this.columnAltitude.ReadOnly = true;
            // 
            // columnMag
            // 
            this.columnMag.HeaderText = "等級";
            this.columnMag.Name = "columnMag";
            this.columnMag.ReadOnly = true;
            // 
            // columnDiameter
            // 
            this.columnDiameter.HeaderText = "視直径";
            this.columnDiameter.Name = "columnDiameter";
            this.columnDiameter.ReadOnly = true;
            // 
            // columnRa
            // 
            this.columnRa.HeaderText = "赤経";
            this.columnRa.Name = "columnRa";
            this.columnRa.ReadOnly = true;
            // 
            // columnDec
            // 
            this.columnDec.HeaderText = "赤緯";
            this.columnDec.Name = "columnDec";
            this.columnDec.ReadOnly = true;
            // 
            // columnConstellation
            // 
            this.columnConstellation.HeaderText = "星座";
            this.columnConstellation.Name = "columnConstellation";
            this.columnConstellation.ReadOnly = true;
            // 
            // columnEvent
            // 
            this.columnEvent.HeaderText = "現象";
            this.columnEvent.Name = "columnEvent";
            this.columnEvent.ReadOnly = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1124, 417);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.comboBoxLocation);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.buttonSaveLocation);
            this.Controls.Add(this.groupBoxSetting);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.dataGridViewBodies);
            this.Name = "FormMain";
            this.Text = "太陽系ライズ";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.groupBoxSetting.ResumeLayout(false);
            this.groupBoxSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBodies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Button buttonSaveLocation;
        private System.Windows.Forms.GroupBox groupBoxSetting;
        private System.Windows.Forms.Label labelKeido;
        private System.Windows.Forms.TextBox textBoxKeido;
        private System.Windows.Forms.Label labelIdo;
        private System.Windows.Forms.TextBox textBoxIdo;
        private System.Windows.Forms.Button buttonRegister;
        private System.Windows.Forms.Label labelGRS;
        private System.Windows.Forms.DateTimePicker dateTimePickerGRS;
        private System.Windows.Forms.Button buttonSaveGRS;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.DataGridView dataGridViewBodies;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBody;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRise;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCulmination;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAltitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMag;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDiameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRa;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDec;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnConstellation;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnEvent;
    }
}
