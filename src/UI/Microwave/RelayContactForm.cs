/*
 * Sets one contact type for every relay from a single dialog. SetValues must be called before the
 * dialog closes, because the closing handler reads the relay count from the settings it stores. On
 * OK with a choice made, the handler builds settings for that many relays, all of the chosen type,
 * and queues them as a relay status request.
 */
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Relays;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Sets the contacts of all relays to normally open or normally closed. While the relays are
	/// mixed neither choice is checked, and OK sends nothing until one is.
	/// </summary>
	internal class RelayContactForm : DetectorBaseForm
	{
		private readonly Detector m_detector;
		private RelayContactSettings m_settings;

		private RadioButton rbtOpened;
		private RadioButton rbtClosed;
		private Button btnOk;
		private Button btnCancel;

		public RelayContactForm(Detector detector)
		{
			m_detector = detector;

			// Must precede ApplyUiLanguage, which sets text on the controls created here.
			InitializeComponent();
			ApplyUiLanguage();
		}

		public void SetValues(RelayContactSettings settings)
		{
			m_settings = settings;
			rbtOpened.Checked = settings.AreAllContacts(RelayContacts.NormallyOpened);
			rbtClosed.Checked = settings.AreAllContacts(RelayContacts.NormallyClosed);
		}

		private void ApplyUiLanguage()
		{
			Text = Resources.AlarmType;
			rbtOpened.Text = Resources.NO_contacts;
			rbtClosed.Text = Resources.NC_contacts;
			btnOk.Text = Resources.Ok;
			btnCancel.Text = Resources.Cancel;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// Cancel, closing the window or no choice sends nothing.
			if (DialogResult.OK == DialogResult && (rbtOpened.Checked || rbtClosed.Checked))
			{
				// New settings are built from scratch with only the count carried over, so every
				// relay gets the chosen type whatever it had before.
				RelayContactSettingBuilder builder = new RelayContactSettingBuilder(m_settings.Count);
				builder.SetAllContacts(rbtOpened.Checked ? RelayContacts.NormallyOpened : RelayContacts.NormallyClosed);

				m_detector.Communication.AddCommand(new SetRelayStatusRequest(m_detector, builder.GetSettings()));
			}
		}

		private void InitializeComponent()
		{
			this.rbtOpened = new RadioButton();
			this.rbtClosed = new RadioButton();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// rbtOpened
			// 
			this.rbtOpened.AutoSize = true;
			this.rbtOpened.Location = new Point(18, 18);
			this.rbtOpened.Name = "rbtOpened";
			this.rbtOpened.Size = new Size(85, 17);
			this.rbtOpened.TabIndex = 0;
			this.rbtOpened.TabStop = true;
			this.rbtOpened.Text = "NO contacts";
			this.rbtOpened.UseVisualStyleBackColor = true;
			// 
			// rbtClosed
			// 
			this.rbtClosed.AutoSize = true;
			this.rbtClosed.Location = new Point(18, 48);
			this.rbtClosed.Name = "rbtClosed";
			this.rbtClosed.Size = new Size(85, 17);
			this.rbtClosed.TabIndex = 1;
			this.rbtClosed.TabStop = true;
			this.rbtClosed.Text = "NC contacts";
			this.rbtClosed.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(54, 84);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(135, 84);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// RelayContactForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(222, 119);
			this.Controls.Add(this.rbtOpened);
			this.Controls.Add(this.rbtClosed);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "RelayContactForm";
			this.Text = "Alarm type";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
