/*
 * Shows the logo centred above a label with the executing assembly's version, cut to
 * major.minor.build.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Panel MainForm shows while no detector is connected: the logo and the program's version.
	/// </summary>
	internal class AboutCtrl : UserControl
	{
		private PictureBox pictureBox1;
		private Label lblVersion;

		public AboutCtrl()
		{
			InitializeComponent();

			pictureBox1.Image = Resources.Logo;
			// Resources.Version captions the detector's hardware version, so the program's stands alone.
			lblVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
		}

		/// <summary>
		/// The logo fills the control; the version label docks to its bottom 23 pixels.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.lblVersion = new Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Location = new Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(400, 277);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lblVersion
			// 
			this.lblVersion.Dock = DockStyle.Bottom;
			this.lblVersion.Location = new Point(0, 277);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(400, 23);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// AboutCtrl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblVersion);
			this.Name = "AboutCtrl";
			this.Size = new Size(400, 300);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
