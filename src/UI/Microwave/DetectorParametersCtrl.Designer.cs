namespace DetectorControlPanel.UI.Microwave
{
    partial class DetectorParametersCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnThresholdPL;
        private System.Windows.Forms.Button btnThresholdLL;
        private System.Windows.Forms.Button btnThresholdHL;
        private System.Windows.Forms.Button btnSensitivity;
        private System.Windows.Forms.Button btnSetupMethod;
        private System.Windows.Forms.Button btnZoneLength;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnMaximumSpeed;
        private System.Windows.Forms.Button btnMinimumSpeed;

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
            this.btnThresholdPL = new System.Windows.Forms.Button();
            this.btnThresholdLL = new System.Windows.Forms.Button();
            this.btnThresholdHL = new System.Windows.Forms.Button();
            this.btnSensitivity = new System.Windows.Forms.Button();
            this.btnSetupMethod = new System.Windows.Forms.Button();
            this.btnZoneLength = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnMaximumSpeed = new System.Windows.Forms.Button();
            this.btnMinimumSpeed = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnThresholdPL
            // 
            this.btnThresholdPL.Location = new System.Drawing.Point(6, 162);
            this.btnThresholdPL.Name = "btnThresholdPL";
            this.btnThresholdPL.Size = new System.Drawing.Size(151, 64);
            this.btnThresholdPL.TabIndex = 3;
            this.btnThresholdPL.Text = "Threshold PL\r\n100%";
            this.btnThresholdPL.UseVisualStyleBackColor = true;
            this.btnThresholdPL.Click += new System.EventHandler(this.btnThresholdPL_Click);
            // 
            // btnThresholdLL
            // 
            this.btnThresholdLL.Location = new System.Drawing.Point(163, 162);
            this.btnThresholdLL.Name = "btnThresholdLL";
            this.btnThresholdLL.Size = new System.Drawing.Size(151, 64);
            this.btnThresholdLL.TabIndex = 4;
            this.btnThresholdLL.Text = "Threshold LL\r\n100%";
            this.btnThresholdLL.UseVisualStyleBackColor = true;
            this.btnThresholdLL.Click += new System.EventHandler(this.btnThresholdLL_Click);
            // 
            // btnThresholdHL
            // 
            this.btnThresholdHL.Location = new System.Drawing.Point(320, 162);
            this.btnThresholdHL.Name = "btnThresholdHL";
            this.btnThresholdHL.Size = new System.Drawing.Size(151, 64);
            this.btnThresholdHL.TabIndex = 5;
            this.btnThresholdHL.Text = "Threshold HL\r\n100%";
            this.btnThresholdHL.UseVisualStyleBackColor = true;
            this.btnThresholdHL.Click += new System.EventHandler(this.btnThresholdHL_Click);
            // 
            // btnSensitivity
            // 
            this.btnSensitivity.Location = new System.Drawing.Point(163, 92);
            this.btnSensitivity.Name = "btnSensitivity";
            this.btnSensitivity.Size = new System.Drawing.Size(151, 64);
            this.btnSensitivity.TabIndex = 2;
            this.btnSensitivity.Text = "Sensitivity\r\n100%";
            this.btnSensitivity.UseVisualStyleBackColor = true;
            this.btnSensitivity.Click += new System.EventHandler(this.btnSensitivity_Click);
            // 
            // btnSetupMethod
            // 
            this.btnSetupMethod.Location = new System.Drawing.Point(6, 22);
            this.btnSetupMethod.Name = "btnSetupMethod";
            this.btnSetupMethod.Size = new System.Drawing.Size(151, 64);
            this.btnSetupMethod.TabIndex = 0;
            this.btnSetupMethod.Text = "Setup method";
            this.btnSetupMethod.UseVisualStyleBackColor = true;
            this.btnSetupMethod.Click += new System.EventHandler(this.btnSetupMethod_Click);
            // 
            // btnZoneLength
            // 
            this.btnZoneLength.Location = new System.Drawing.Point(163, 22);
            this.btnZoneLength.Name = "btnZoneLength";
            this.btnZoneLength.Size = new System.Drawing.Size(151, 64);
            this.btnZoneLength.TabIndex = 1;
            this.btnZoneLength.Text = "Zone length";
            this.btnZoneLength.UseVisualStyleBackColor = true;
            this.btnZoneLength.Click += new System.EventHandler(this.btnZoneLength_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSetupMethod);
            this.groupBox1.Controls.Add(this.btnThresholdPL);
            this.groupBox1.Controls.Add(this.btnThresholdLL);
            this.groupBox1.Controls.Add(this.btnThresholdHL);
            this.groupBox1.Controls.Add(this.btnSensitivity);
            this.groupBox1.Controls.Add(this.btnZoneLength);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(477, 236);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sensitivity";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnMaximumSpeed);
            this.groupBox2.Controls.Add(this.btnMinimumSpeed);
            this.groupBox2.Location = new System.Drawing.Point(4, 246);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(476, 95);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Overcoming speed";
            // 
            // btnMaximumSpeed
            // 
            this.btnMaximumSpeed.Location = new System.Drawing.Point(163, 19);
            this.btnMaximumSpeed.Name = "btnMaximumSpeed";
            this.btnMaximumSpeed.Size = new System.Drawing.Size(151, 64);
            this.btnMaximumSpeed.TabIndex = 2;
            this.btnMaximumSpeed.Text = "Maximal";
            this.btnMaximumSpeed.UseVisualStyleBackColor = true;
            this.btnMaximumSpeed.Click += new System.EventHandler(this.btnMaximumSpeed_Click);
            // 
            // btnMinimumSpeed
            // 
            this.btnMinimumSpeed.Location = new System.Drawing.Point(6, 19);
            this.btnMinimumSpeed.Name = "btnMinimumSpeed";
            this.btnMinimumSpeed.Size = new System.Drawing.Size(151, 64);
            this.btnMinimumSpeed.TabIndex = 1;
            this.btnMinimumSpeed.Text = "Minimal";
            this.btnMinimumSpeed.UseVisualStyleBackColor = true;
            this.btnMinimumSpeed.Click += new System.EventHandler(this.btnMinimumSpeed_Click);
            // 
            // DetectorParametersCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "DetectorParametersCtrl";
            this.Size = new System.Drawing.Size(517, 352);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
