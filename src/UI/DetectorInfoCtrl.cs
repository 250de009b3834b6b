/*
 * Shows a detector's model name, serial number, software version, address, supply voltage and
 * location. Values are cached from the model's change events and written to labels on the view
 * timer. InitializeModel attaches the handlers and seeds the cache, UninitializeModel detaches
 * them, and each timer tick copies the cache into the labels. A low-voltage flag shows an error
 * icon beside the supply row.
 */
using System;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Panel under the navigation tree with the detector's identity, address, supply voltage and
	/// location in caption and value rows. Values are cached from the model's events and written
	/// on the view timer.
	/// </summary>
	internal class DetectorInfoCtrl : DetectorViewCtrl
	{
		/// <summary>
		/// Must be assigned through Detector before InitializeModel, which dereferences it without
		/// a null check.
		/// </summary>
		private Detector m_detector;
		private string m_modelName = string.Empty;
		private string m_serialNumber = string.Empty;
		private string m_version = string.Empty;
		private string m_address = string.Empty;
		/// <summary>
		/// Set only by OnVoltageChanged and not seeded in OnInitializeModel. Until the first change
		/// it is 0, and the row reads "0.0" followed by the volt unit.
		/// </summary>
		private double m_voltage;
		private bool m_lowVoltage;
		private string m_location = string.Empty;

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label lblModelName;
		private Label lblSerialNoLabel;
		private Label lblSerialNo;
		private Label lblVersionLabel;
		private Label lblVersion;
		private Label lblAddressLabel;
		private Label lblAddress;
		private Label lblPowerSupplyLabel;
		private Label lblPowerSupply;
		private Label lblLocationLabel;
		private Label lblLocation;
		protected ErrorProvider errorProvider1;

		public DetectorInfoCtrl()
		{
			InitializeComponent();

			lblSerialNoLabel.Text = Resources.SerialNo;
			lblVersionLabel.Text = Resources.Version;
			lblAddressLabel.Text = Resources.NetworkAddress;
			lblPowerSupplyLabel.Text = Resources.PowerSupply;
			lblLocationLabel.Text = Resources.Location;

			// The rows start at row 1, under the model name that the designer put in row 0 across
			// both columns. Serial number lands in row 1 and location in row 5.
			AddRow(lblSerialNoLabel, lblSerialNo);
			AddRow(lblVersionLabel, lblVersion);
			AddRow(lblAddressLabel, lblAddress);
			AddRow(lblPowerSupplyLabel, lblPowerSupply);
			AddRow(lblLocationLabel, lblLocation);
		}

		/// <summary>
		/// Set before InitializeModel.
		/// </summary>
		public Detector Detector
		{
			get { return m_detector; }
			set { m_detector = value; }
		}

		/// <summary>
		/// Adds a caption and its value as the next row.
		/// </summary>
		protected void AddRow(Label caption, Label value)
		{
			// The post-increment yields the old count as the new row index. With RowCount 1 from
			// the designer, the first call fills row 1 and leaves RowCount at 2.
			int row = tableLayoutPanel1.RowCount++;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableLayoutPanel1.Controls.Add(caption, 0, row);
			tableLayoutPanel1.Controls.Add(value, 1, row);
		}

		protected override void OnInitializeModel()
		{
			base.OnInitializeModel();

			// Handlers are attached before the current values are read. A change arriving in
			// between therefore still ends up in the cache, either from the handler or from the
			// read that follows.
			Detector.DetectorId.SerialNumber.ValueChanged += OnSerialNumberChanged;
			Detector.DetectorId.SoftwareVersion.ValueChanged += OnSoftwareVersionChanged;
			Detector.DetectorAddress.ValueChanged += OnDetectorAddressChanged;
			Detector.PowerSupply.Voltage.ValueChanged += OnVoltageChanged;
			Detector.PowerSupply.LowVoltage.ValueChanged += OnLowVoltageChanged;
			Detector.Location.ValueChanged += OnLocationChanged;

			m_modelName = Detector.ModelInfo.ModelName;
			m_serialNumber = Detector.DetectorId.SerialNumber.Value.ShortForm;
			// Convert.ToString turns a null version into an empty string, where calling ToString
			// on it would throw.
			m_version = Convert.ToString(Detector.DetectorId.SoftwareVersion.Value);
			// A byte prints in decimal, so address 5 shows as "5".
			m_address = Detector.DetectorAddress.Value.ToString();
			m_lowVoltage = Detector.PowerSupply.LowVoltage.Value;
			m_location = Detector.Location.Value;
		}

		protected override void OnUninitializeModel()
		{
			// Guards against an uninitialize when no detector was ever assigned.
			if (Detector != null)
			{
				Detector.DetectorId.SerialNumber.ValueChanged -= OnSerialNumberChanged;
				Detector.DetectorId.SoftwareVersion.ValueChanged -= OnSoftwareVersionChanged;
				Detector.DetectorAddress.ValueChanged -= OnDetectorAddressChanged;
				Detector.PowerSupply.Voltage.ValueChanged -= OnVoltageChanged;
				Detector.PowerSupply.LowVoltage.ValueChanged -= OnLowVoltageChanged;
				Detector.Location.ValueChanged -= OnLocationChanged;
			}

			// Base cleanup runs last, mirroring OnInitializeModel, which calls the base first.
			base.OnUninitializeModel();
		}

		protected override void OnUpdateViewOnTimer()
		{
			base.OnUpdateViewOnTimer();

			lblModelName.Text = m_modelName;
			lblSerialNo.Text = m_serialNumber;
			lblVersion.Text = m_version;
			lblAddress.Text = m_address;
			// F1 rounds to one decimal in the current culture. For example, 23.96 shows as "24.0"
			// followed by the volt unit.
			lblPowerSupply.Text = string.Format("{0:F1} {1}", m_voltage, Resources.SI_Volt);
			lblLocation.Text = m_location;

			errorProvider1.SetIconAlignment(lblPowerSupply, ErrorIconAlignment.MiddleRight);
			// A null message clears the icon. A non-null one shows it right of the label, with the
			// low-voltage text as its tooltip.
			errorProvider1.SetError(lblPowerSupply, m_lowVoltage ? Resources.LowPowerSupplyVoltage : null);
		}

		/// <summary>
		/// Each handler only stores into a field; labels change solely in OnUpdateViewOnTimer.
		/// </summary>
		private void OnSerialNumberChanged(object sender, PropertyChangedEventArgs<SerialNumber> e)
		{
			m_serialNumber = e.Value.ShortForm;
		}

		private void OnSoftwareVersionChanged(object sender, PropertyChangedEventArgs<Version> e)
		{
			m_version = Convert.ToString(e.Value);
		}

		private void OnDetectorAddressChanged(object sender, PropertyChangedEventArgs<byte> e)
		{
			m_address = e.Value.ToString();
		}

		private void OnVoltageChanged(object sender, PropertyChangedEventArgs<double> e)
		{
			m_voltage = e.Value;
		}

		private void OnLowVoltageChanged(object sender, PropertyChangedEventArgs<bool> e)
		{
			m_lowVoltage = e.Value;
		}

		private void OnLocationChanged(object sender, PropertyChangedEventArgs<string> e)
		{
			m_location = e.Value;
		}

		/// <summary>
		/// components owns errorProvider1, so disposing it releases the provider.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblModelName = new Label();
			this.lblSerialNoLabel = new Label();
			this.lblSerialNo = new Label();
			this.lblVersionLabel = new Label();
			this.lblVersion = new Label();
			this.lblAddressLabel = new Label();
			this.lblAddress = new Label();
			this.lblPowerSupplyLabel = new Label();
			this.lblPowerSupply = new Label();
			this.lblLocationLabel = new Label();
			this.lblLocation = new Label();
			this.errorProvider1 = new ErrorProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.lblModelName, 0, 0);
			this.tableLayoutPanel1.SetColumnSpan(this.lblModelName, 2);
			this.tableLayoutPanel1.Dock = DockStyle.Top;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// lblModelName
			// 
			this.lblModelName.AutoSize = true;
			this.lblModelName.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.lblModelName.Name = "lblModelName";
			// 
			// lblSerialNoLabel
			// 
			this.lblSerialNoLabel.AutoSize = true;
			this.lblSerialNoLabel.Name = "lblSerialNoLabel";
			// 
			// lblSerialNo
			// 
			this.lblSerialNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblSerialNo.AutoSize = true;
			this.lblSerialNo.Name = "lblSerialNo";
			// 
			// lblVersionLabel
			// 
			this.lblVersionLabel.AutoSize = true;
			this.lblVersionLabel.Name = "lblVersionLabel";
			// 
			// lblVersion
			// 
			this.lblVersion.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblVersion.AutoSize = true;
			this.lblVersion.Name = "lblVersion";
			// 
			// lblAddressLabel
			// 
			this.lblAddressLabel.AutoSize = true;
			this.lblAddressLabel.Name = "lblAddressLabel";
			// 
			// lblAddress
			// 
			this.lblAddress.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblAddress.AutoSize = true;
			this.lblAddress.Name = "lblAddress";
			// 
			// lblPowerSupplyLabel
			// 
			this.lblPowerSupplyLabel.AutoSize = true;
			this.lblPowerSupplyLabel.Name = "lblPowerSupplyLabel";
			// 
			// lblPowerSupply
			// 
			this.lblPowerSupply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblPowerSupply.AutoSize = true;
			this.lblPowerSupply.Name = "lblPowerSupply";
			// 
			// lblLocationLabel
			// 
			this.lblLocationLabel.AutoSize = true;
			this.lblLocationLabel.Name = "lblLocationLabel";
			// 
			// lblLocation
			// 
			this.lblLocation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblLocation.AutoSize = true;
			this.lblLocation.Name = "lblLocation";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// DetectorInfoCtrl
			// 
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "DetectorInfoCtrl";
			this.Padding = new Padding(3);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
