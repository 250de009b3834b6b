using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.Protocol.Microwave;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Levels of the detector's eight unit channels, scanned only while the view is active, with
	/// the detector's own unit channel highlighted. Where the settings allow changing the unit ID,
	/// a click on a channel's label sends that unit ID to the detector.
	/// </summary>
	internal class ScanCtrl : MicrowaveDetectorBaseCtrl
	{
		private ScanChartCtrl chart;
		private FlowLayoutPanel pnlButtons;
		private Button btnZoomIn;
		private Button btnZoomOut;

		public ScanCtrl()
		{
			InitializeComponent();

			Title = Resources.Scan;
			btnZoomIn.Text = Resources.ZoomIn;
			btnZoomOut.Text = Resources.ZoomOut;
			chart.Init(8);
			// The same setting shows the unit ID button of the additional settings.
			chart.CanClickLabels = Properties.Settings.Default.AllowUnitIdModification;
		}

		protected override void OnInitializeModel()
		{
			base.OnInitializeModel();

			Detector.Spectrum.GetCurrentSignal().ValueChanged += OnCurrentLevelsChanged;
			Detector.Spectrum.GetMaxSignal().ValueChanged += OnMaxLevelsChanged;
		}

		protected override void OnUninitializeModel()
		{
			Detector.Spectrum.GetCurrentSignal().ValueChanged -= OnCurrentLevelsChanged;
			Detector.Spectrum.GetMaxSignal().ValueChanged -= OnMaxLevelsChanged;

			base.OnUninitializeModel();
		}

		/// <summary>
		/// While the scan request is queued, the queue sends it before any other regular request.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			chart.InitializeModel(Detector);
			Detector.Communication.AddRegularRequest(new ScanRequest(Detector, 1));
		}

		protected override void OnDeactivate()
		{
			Detector.Communication.RemoveRegularRequest(CommandID.GetSignalSpectrum);
			chart.UninitializeModel();

			base.OnDeactivate();
		}

		/// <summary>
		/// The markers are read on every paint; the rebinding of the max levels repaints the chart.
		/// </summary>
		private void OnCurrentLevelsChanged(object sender, PropertyChangedEventArgs<ushort[]> e)
		{
			chart.SetCurrentLevels(e.Value);
		}

		private void OnMaxLevelsChanged(object sender, PropertyChangedEventArgs<ushort[]> e)
		{
			chart.SetMaxLevels(e.Value);
			chart.UpdateLevelBinding();
		}

		/// <summary>
		/// The labels of the half slots either side of the eight channels are no unit ID and
		/// send nothing.
		/// </summary>
		private void chart_LabelClickedOnAxisX(object sender, ChartLabelClickedEventArgs e)
		{
			if (!UnitId.IsValidId(e.Index))
				return;

			ParameterSet parameters = new ParameterSet();
			parameters.SetParameter(DetectorParameterId.UnitID, e.Index);
			Detector.SendSetParametersRequest(parameters, 0);
		}

		private void chart_ZoomFactorChanged(object sender, EventArgs e)
		{
			btnZoomIn.Enabled = chart.CanZoomIn;
			btnZoomOut.Enabled = chart.CanZoomOut;
		}

		private void btnZoomIn_Click(object sender, EventArgs e)
		{
			chart.ZoomIn();
		}

		private void btnZoomOut_Click(object sender, EventArgs e)
		{
			chart.ZoomOut();
		}

		private void InitializeComponent()
		{
			ChartArea chartArea1 = new ChartArea();
			Series series1 = new Series();
			this.chart = new ScanChartCtrl();
			this.pnlButtons = new FlowLayoutPanel();
			this.btnZoomIn = new Button();
			this.btnZoomOut = new Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// chart
			// 
			chartArea1.Name = "Levels";
			this.chart.ChartAreas.Add(chartArea1);
			this.chart.Dock = DockStyle.Fill;
			this.chart.Location = new Point(0, 0);
			this.chart.Name = "chart";
			series1.ChartArea = "Levels";
			series1.Name = "MaxLevel";
			this.chart.Series.Add(series1);
			this.chart.Size = new Size(517, 319);
			this.chart.TabIndex = 0;
			this.chart.ZoomFactorChanged += new EventHandler(this.chart_ZoomFactorChanged);
			this.chart.LabelClickedOnAxisX += new EventHandler<ChartLabelClickedEventArgs>(this.chart_LabelClickedOnAxisX);
			// 
			// pnlButtons
			// 
			this.pnlButtons.AutoSize = true;
			this.pnlButtons.Controls.Add(this.btnZoomIn);
			this.pnlButtons.Controls.Add(this.btnZoomOut);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Location = new Point(0, 319);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(517, 33);
			this.pnlButtons.TabIndex = 1;
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.AutoSize = true;
			this.btnZoomIn.Location = new Point(3, 3);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new Size(100, 27);
			this.btnZoomIn.TabIndex = 0;
			this.btnZoomIn.Text = "Zoom in";
			this.btnZoomIn.UseVisualStyleBackColor = true;
			this.btnZoomIn.Click += new EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.AutoSize = true;
			this.btnZoomOut.Location = new Point(109, 3);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new Size(100, 27);
			this.btnZoomOut.TabIndex = 1;
			this.btnZoomOut.Text = "Zoom out";
			this.btnZoomOut.UseVisualStyleBackColor = true;
			this.btnZoomOut.Click += new EventHandler(this.btnZoomOut_Click);
			// 
			// ScanCtrl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.chart);
			this.Controls.Add(this.pnlButtons);
			this.Name = "ScanCtrl";
			this.Size = new Size(517, 352);
			this.pnlButtons.ResumeLayout(false);
			this.pnlButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
