namespace DetectorControlPanel.UI.Microwave
{
    partial class AdvancedSettingsCtrl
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

        private void InitializeComponent()
        {
            this.btnSyncDateTime = new System.Windows.Forms.Button();
            this.btnBaudRate = new System.Windows.Forms.Button();
            this.btnDetectorLocation = new System.Windows.Forms.Button();
            this.btnAddress = new System.Windows.Forms.Button();
            this.btnAlarmSound = new System.Windows.Forms.Button();
            this.btnAlarmType = new System.Windows.Forms.Button();
            this.btnAlarmDuration = new System.Windows.Forms.Button();
            this.btnUnitID = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSyncDateTime
            // 
            this.btnSyncDateTime.Location = new System.Drawing.Point(317, 23);
            this.btnSyncDateTime.Name = "btnSyncDateTime";
            this.btnSyncDateTime.Size = new System.Drawing.Size(241, 64);
            this.btnSyncDateTime.TabIndex = 2;
            this.btnSyncDateTime.Text = "Synchronize time and date";
            this.btnSyncDateTime.UseVisualStyleBackColor = true;
            this.btnSyncDateTime.Click += new System.EventHandler(this.btnSyncDateTime_Click);
            // 
            // btnBaudRate
            // 
            this.btnBaudRate.Location = new System.Drawing.Point(3, 163);
            this.btnBaudRate.Name = "btnBaudRate";
            this.btnBaudRate.Size = new System.Drawing.Size(151, 64);
            this.btnBaudRate.TabIndex = 6;
            this.btnBaudRate.Text = "Baud rate";
            this.btnBaudRate.UseVisualStyleBackColor = true;
            this.btnBaudRate.Click += new System.EventHandler(this.btnBaudRate_Click);
            // 
            // btnDetectorLocation
            // 
            this.btnDetectorLocation.Enabled = false;
            this.btnDetectorLocation.Location = new System.Drawing.Point(3, 23);
            this.btnDetectorLocation.Name = "btnDetectorLocation";
            this.btnDetectorLocation.Size = new System.Drawing.Size(151, 64);
            this.btnDetectorLocation.TabIndex = 0;
            this.btnDetectorLocation.Text = "Detector location";
            this.btnDetectorLocation.UseVisualStyleBackColor = true;
            this.btnDetectorLocation.Click += new System.EventHandler(this.btnDetectorLocation_Click);
            // 
            // btnAddress
            // 
            this.btnAddress.Enabled = false;
            this.btnAddress.Location = new System.Drawing.Point(3, 93);
            this.btnAddress.Name = "btnAddress";
            this.btnAddress.Size = new System.Drawing.Size(151, 64);
            this.btnAddress.TabIndex = 3;
            this.btnAddress.Text = "Network address";
            this.btnAddress.UseVisualStyleBackColor = true;
            this.btnAddress.Click += new System.EventHandler(this.btnAddress_Click);
            // 
            // btnAlarmSound
            // 
            this.btnAlarmSound.Enabled = false;
            this.btnAlarmSound.Location = new System.Drawing.Point(160, 163);
            this.btnAlarmSound.Name = "btnAlarmSound";
            this.btnAlarmSound.Size = new System.Drawing.Size(151, 64);
            this.btnAlarmSound.TabIndex = 7;
            this.btnAlarmSound.Text = "Alarm sound";
            this.btnAlarmSound.UseVisualStyleBackColor = true;
            this.btnAlarmSound.Visible = false;
            this.btnAlarmSound.Click += new System.EventHandler(this.btnAlarmSound_Click);
            // 
            // btnAlarmType
            // 
            this.btnAlarmType.Enabled = false;
            this.btnAlarmType.Location = new System.Drawing.Point(160, 23);
            this.btnAlarmType.Name = "btnAlarmType";
            this.btnAlarmType.Size = new System.Drawing.Size(151, 64);
            this.btnAlarmType.TabIndex = 1;
            this.btnAlarmType.Text = "Alarm type";
            this.btnAlarmType.UseVisualStyleBackColor = true;
            this.btnAlarmType.Click += new System.EventHandler(this.btnAlarmType_Click);
            // 
            // btnAlarmDuration
            // 
            this.btnAlarmDuration.Location = new System.Drawing.Point(160, 93);
            this.btnAlarmDuration.Name = "btnAlarmDuration";
            this.btnAlarmDuration.Size = new System.Drawing.Size(151, 64);
            this.btnAlarmDuration.TabIndex = 4;
            this.btnAlarmDuration.Text = "Alarm duration";
            this.btnAlarmDuration.UseVisualStyleBackColor = true;
            this.btnAlarmDuration.Click += new System.EventHandler(this.btnAlarmDuration_Click);
            // 
            // btnUnitID
            // 
            this.btnUnitID.Enabled = false;
            this.btnUnitID.Location = new System.Drawing.Point(317, 93);
            this.btnUnitID.Name = "btnUnitID";
            this.btnUnitID.Size = new System.Drawing.Size(241, 64);
            this.btnUnitID.TabIndex = 5;
            this.btnUnitID.Text = "Unit ID";
            this.btnUnitID.UseVisualStyleBackColor = true;
            this.btnUnitID.Click += new System.EventHandler(this.btnUnitID_Click);
            // 
            // AdvancedSettingsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUnitID);
            this.Controls.Add(this.btnAlarmDuration);
            this.Controls.Add(this.btnAlarmType);
            this.Controls.Add(this.btnAlarmSound);
            this.Controls.Add(this.btnAddress);
            this.Controls.Add(this.btnDetectorLocation);
            this.Controls.Add(this.btnBaudRate);
            this.Controls.Add(this.btnSyncDateTime);
            this.Name = "AdvancedSettingsCtrl";
            this.Size = new System.Drawing.Size(610, 280);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnSyncDateTime;
        private System.Windows.Forms.Button btnBaudRate;
        private System.Windows.Forms.Button btnDetectorLocation;
        private System.Windows.Forms.Button btnAddress;
        private System.Windows.Forms.Button btnAlarmSound;
        private System.Windows.Forms.Button btnAlarmType;
        private System.Windows.Forms.Button btnAlarmDuration;
        private System.Windows.Forms.Button btnUnitID;
    }
}
