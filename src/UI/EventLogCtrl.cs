/*
 * Displays the detector's event log in a list that is rebuilt on the view timer rather than as
 * each message arrives. OnInitializeModel creates the request and subscribes, and OnActivate then
 * queues that request as a regular request; OnDeactivate removes it by its command. The message
 * handler only sets a flag, which the next timer tick reads. Clear queues a clear command and
 * restarts reading at message 1, and Save hands the work to the detector.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// The detector's event log. While the view is active the log is read one message per reply by
	/// a regular EventLogRequest; the list shows Detector.Messages, newest first.
	/// </summary>
	internal class EventLogCtrl : DetectorViewCtrl
	{
		/// <summary>
		/// Created in OnInitializeModel starting at message 1, and kept while the view is
		/// deactivated, so reading goes on where it stopped.
		/// </summary>
		private EventLogRequest m_request;
		/// <summary>
		/// Set when a message arrives, so the next tick rebuilds the list.
		/// </summary>
		private bool m_isLogChanged;

		private Panel pnlButtons;
		private Button btnClear;
		private Button btnSave;
		private Label lblTotal;
		private ListView lvMessages;
		private ColumnHeader colN;
		private ColumnHeader colTime;
		private ColumnHeader colMessage;

		public EventLogCtrl()
		{
			InitializeComponent();

			Title = Resources.EventLog;
			ImageKey = "EventLog";

			colN.Text = Resources.N;
			colTime.Text = Resources.Time;
			colMessage.Text = Resources.Message;
			btnClear.Text = Resources.Clear;
			btnSave.Text = Resources.Save;
		}

		/// <summary>
		/// Set before InitializeModel.
		/// </summary>
		public Detector Detector { get; set; }

		protected override void OnInitializeModel()
		{
			base.OnInitializeModel();

			// Must run before OnActivate, which queues this object; message 1 starts reading at
			// the first message.
			m_request = new EventLogRequest(Detector, 1);
			Detector.EventLog.ValueChanged += OnEventLogMessage;
			// Forces a first fill on the next tick even when no message has arrived yet.
			m_isLogChanged = true;
		}

		protected override void OnUninitializeModel()
		{
			Detector.EventLog.ValueChanged -= OnEventLogMessage;

			base.OnUninitializeModel();
		}

		protected override void OnActivate()
		{
			base.OnActivate();

			Detector.Communication.AddRegularRequest(m_request);
		}

		protected override void OnDeactivate()
		{
			// Removed by its command identifier rather than by the instance.
			Detector.Communication.RemoveRegularRequest(m_request.Command);

			base.OnDeactivate();
		}

		protected override void OnUpdateViewOnTimer()
		{
			base.OnUpdateViewOnTimer();

			// The total is the detector's reported count, a separate value from the number of rows
			// in the list.
			lblTotal.Text = string.Format("{0}{1}", Resources.TotalEvents, Detector.EventLogMessageCount.Value);

			// A clear empties Detector.Messages without raising EventLog, which the count check
			// catches.
			if (m_isLogChanged || lvMessages.Items.Count != Detector.Messages.Count)
			{
				// Reset before filling, so each tick rebuilds at most once however many messages
				// came in since the last one.
				m_isLogChanged = false;
				FillList();
			}
		}

		private void FillList()
		{
			// BeginUpdate and EndUpdate keep the list from repainting after every added item.
			lvMessages.BeginUpdate();
			lvMessages.Items.Clear();
			// The list is rebuilt in full, sorted by Id descending, so messages 1, 2 and 3 show as
			// 3, 2, 1.
			foreach (EventLogMessage message in Detector.Messages.Values.OrderByDescending(m => m.Id))
			{
				lvMessages.Items.Add(new ListViewItem(new[]
				{
					message.Id.ToString(),
					UiUtilities.FormatDateTime(message.TimeStamp),
					message.Message
				}));
			}

			lvMessages.EndUpdate();
		}

		/// <summary>
		/// ControlPanel subscribed first, so the message is already in Detector.Messages.
		/// </summary>
		private void OnEventLogMessage(object sender, PropertyChangedEventArgs<EventLogMessage> e)
		{
			m_isLogChanged = true;
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			Detector.Communication.AddCommand(new ClearEventLogRequest(Detector));
			// Set on the same object held in the regular queue, right after the clear is queued
			// and without waiting for its reply.
			m_request.MessageId = 1;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			Detector.SaveMessages();
		}

		private void InitializeComponent()
		{
			this.pnlButtons = new Panel();
			this.btnClear = new Button();
			this.btnSave = new Button();
			this.lblTotal = new Label();
			this.lvMessages = new ListView();
			this.colN = new ColumnHeader();
			this.colTime = new ColumnHeader();
			this.colMessage = new ColumnHeader();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.lblTotal);
			this.pnlButtons.Controls.Add(this.btnSave);
			this.pnlButtons.Controls.Add(this.btnClear);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Location = new Point(0, 240);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(610, 40);
			this.pnlButtons.TabIndex = 1;
			// 
			// btnClear
			// 
			this.btnClear.Location = new Point(3, 8);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(100, 25);
			this.btnClear.TabIndex = 0;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new EventHandler(this.btnClear_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new Point(109, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(100, 25);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			// 
			// lblTotal
			// 
			this.lblTotal.AutoSize = true;
			this.lblTotal.Location = new Point(227, 14);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new Size(0, 13);
			this.lblTotal.TabIndex = 2;
			// 
			// lvMessages
			// 
			this.lvMessages.Columns.AddRange(new ColumnHeader[] {
			this.colN,
			this.colTime,
			this.colMessage});
			this.lvMessages.Dock = DockStyle.Fill;
			this.lvMessages.FullRowSelect = true;
			this.lvMessages.HideSelection = false;
			this.lvMessages.Location = new Point(0, 0);
			this.lvMessages.Name = "lvMessages";
			this.lvMessages.Size = new Size(610, 240);
			this.lvMessages.TabIndex = 0;
			this.lvMessages.UseCompatibleStateImageBehavior = false;
			this.lvMessages.View = View.Details;
			// 
			// colN
			// 
			this.colN.Text = "N";
			this.colN.Width = 50;
			// 
			// colTime
			// 
			this.colTime.Text = "Time";
			this.colTime.Width = 130;
			// 
			// colMessage
			// 
			this.colMessage.Text = "Message";
			this.colMessage.Width = 400;
			// 
			// EventLogCtrl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lvMessages);
			this.Controls.Add(this.pnlButtons);
			this.Name = "EventLogCtrl";
			this.Size = new Size(610, 280);
			this.pnlButtons.ResumeLayout(false);
			this.pnlButtons.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
