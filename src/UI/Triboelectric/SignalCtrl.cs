using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Properties;
using DetectorControlPanel.UI.Trend;

namespace DetectorControlPanel.UI.Triboelectric
{
	/// <summary>
	/// Trend of one frequency band of an input's signal with the band's threshold, beside the
	/// band's level and the input's resistance. The signal is requested only while the view is
	/// active.
	/// </summary>
	internal class SignalCtrl : TriboelectricInputBaseCtrl, ISupportedSetupMethod
	{
		private readonly FrequencyBand m_frequencyBand;
		private Protocol.Triboelectric.SignalRequest m_signalRequest;
		private TrendCtrl trendCtrl1;
		private TableLayoutPanel tableLayoutPanel1;
		private Label lblLevelLabel;
		private Label lblLevel;
		private Label lblResistanceLabel;
		private Label lblResistance;

		public SignalCtrl(FrequencyBand frequencyBand)
		{
			m_frequencyBand = frequencyBand;
			InitializeComponent();

			Title = string.Format("{0} ({1})", Resources.Signal, UiUtilities.FrequencyBandName(frequencyBand));
			lblLevelLabel.SetLabelText(Resources.Signal);
			lblResistanceLabel.SetLabelText(Resources.Resistance);
		}

		/// <summary>
		/// F1 is shown for every setup method, F2 only for the special one.
		/// </summary>
		public bool IsSetupMethodSupported(int setupMethod)
		{
			return m_frequencyBand == FrequencyBand.F1 || setupMethod == SetupMethod.Special;
		}

		private FrequencyBandParameters BandParameters
		{
			get { return m_frequencyBand == FrequencyBand.F1 ? Input.Parameters.F1 : Input.Parameters.F2; }
		}

		private EquatableProperty<int> BandLevel
		{
			get { return m_frequencyBand == FrequencyBand.F1 ? Input.OvercomeLevel : Input.DestructionLevel; }
		}

		protected override void OnInitializeModel()
		{
			base.OnInitializeModel();

			// The detector numbers its inputs from 1.
			m_signalRequest = new Protocol.Triboelectric.SignalRequest(Detector, InputIndex + 1, m_frequencyBand);

			Input.Signal.ValueChanged += OnSignalChanged;
			BandParameters.Threshold.ValueChanged += OnThresholdChanged;
			BandLevel.ValueChanged += OnLevelChanged;
			Input.Resistance.ValueChanged += OnResistanceChanged;

			UpdateThreshold(BandParameters.Threshold.Value);
			UpdateLevel(BandLevel.Value);
			UpdateResistance(Input.Resistance.Value);
		}

		protected override void OnUninitializeModel()
		{
			if (Detector != null)
			{
				Input.Signal.ValueChanged -= OnSignalChanged;
				BandParameters.Threshold.ValueChanged -= OnThresholdChanged;
				BandLevel.ValueChanged -= OnLevelChanged;
				Input.Resistance.ValueChanged -= OnResistanceChanged;
			}

			base.OnUninitializeModel();
		}

		/// <summary>
		/// The trend restarts, so samples from an earlier activation are not joined to new ones.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			trendCtrl1.Clear();
			Detector.Communication.AddRegularRequest(m_signalRequest);
		}

		/// <summary>
		/// Requests are removed by command, which is the same for every input and band.
		/// </summary>
		protected override void OnDeactivate()
		{
			Detector.Communication.RemoveRegularRequest(m_signalRequest.Command);

			base.OnDeactivate();
		}

		/// <summary>
		/// Both bands' views listen to the input's signal; each takes its own band.
		/// </summary>
		private void OnSignalChanged(object sender, PropertyChangedEventArgs<SignalInfo> e)
		{
			if (e.Value.Band == m_frequencyBand)
			{
				trendCtrl1.AddSamples(e.Value.TimeStamp, e.Value.SignalSamples);
			}
		}

		private void OnThresholdChanged(object sender, PropertyChangedEventArgs<int> e)
		{
			UpdateThreshold(e.Value);
		}

		private void OnLevelChanged(object sender, PropertyChangedEventArgs<int> e)
		{
			UpdateLevel(e.Value);
		}

		private void OnResistanceChanged(object sender, PropertyChangedEventArgs<double> e)
		{
			UpdateResistance(e.Value);
		}

		private void UpdateThreshold(int threshold)
		{
			trendCtrl1.SetLevel(Resources.Threshold, threshold, UiUtilities.ThresholdHLColor);
		}

		private void UpdateLevel(int level)
		{
			lblLevel.Text = level.ToString();
		}

		private void UpdateResistance(double resistance)
		{
			lblResistance.Text = resistance.ToString("F1");
		}

		private void InitializeComponent()
		{
			this.trendCtrl1 = new DetectorControlPanel.UI.Trend.TrendCtrl();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblLevelLabel = new System.Windows.Forms.Label();
			this.lblLevel = new System.Windows.Forms.Label();
			this.lblResistanceLabel = new System.Windows.Forms.Label();
			this.lblResistance = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// trendCtrl1
			// 
			this.trendCtrl1.BackColor = System.Drawing.SystemColors.Window;
			this.trendCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trendCtrl1.Location = new System.Drawing.Point(0, 0);
			this.trendCtrl1.Name = "trendCtrl1";
			this.trendCtrl1.Size = new System.Drawing.Size(377, 352);
			this.trendCtrl1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.Controls.Add(this.lblLevelLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblLevel, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblResistanceLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblResistance, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(377, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(140, 352);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// lblLevelLabel
			// 
			this.lblLevelLabel.AutoSize = true;
			this.lblLevelLabel.Name = "lblLevelLabel";
			this.lblLevelLabel.Text = "Signal:";
			// 
			// lblLevel
			// 
			this.lblLevel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lblLevel.AutoSize = true;
			this.lblLevel.Name = "lblLevel";
			this.lblLevel.Text = "?";
			// 
			// lblResistanceLabel
			// 
			this.lblResistanceLabel.AutoSize = true;
			this.lblResistanceLabel.Name = "lblResistanceLabel";
			this.lblResistanceLabel.Text = "Resistance:";
			// 
			// lblResistance
			// 
			this.lblResistance.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lblResistance.AutoSize = true;
			this.lblResistance.Name = "lblResistance";
			this.lblResistance.Text = "?";
			// 
			// SignalCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trendCtrl1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "SignalCtrl";
			this.Size = new System.Drawing.Size(517, 352);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
