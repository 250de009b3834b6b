/*
 * Shows a detector's advanced settings as a grid of buttons, each captioned with the current value
 * and opening a dialog that edits it. OnInitializeModel enables the buttons, subscribes to the
 * detector's value-changed events and fills every caption from the current values.
 * OnUninitializeModel reverses this: it disables the buttons, detaches the same handlers and
 * zeroes the cached values. Each notification handler copies the new value into a field and
 * rewrites only its own button's caption. Date and time sync queues a request on the detector's
 * communication; when it completes, the timestamp goes into SynchInfo, whose Changed event
 * rewrites the sync button caption.
 */
using System;
using System.Windows.Forms;

using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Relays;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Protocol;


namespace DetectorControlPanel.UI.Microwave
{
    internal partial class AdvancedSettingsCtrl : DetectorViewCtrl
    {
        /// <summary>
        /// Supplies the list of available baud rates; while it is null, the baud rate button shows
        /// only its title.
        /// </summary>
        private ControlPanel m_panel;
        private Detector     m_detector;

        /// <summary>
        /// Cached copy of the detector address, taken on init and on each change notification, and
        /// set to 0 on uninit.
        /// </summary>
        private int m_address;
        /// <summary>
        /// Raw alarm duration value, shown through AlarmDurationFormatter and passed to
        /// ParameterForm as the current selection.
        /// </summary>
        private int m_alarmDuration;

        /// <summary>
        /// Assigned only in OnRelaySettingsChanged, not read from the detector on init, and passed
        /// unchanged to RelayContactForm.
        /// </summary>
        private RelayContactSettings m_relaySettings;

        /// <summary>
        /// Created once here; its Changed event is the only path that rewrites the sync button
        /// caption.
        /// </summary>
        private readonly SynchInfo m_synchInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedSettingsCtrl()
        {
            // Must run first, because it creates the buttons used below.
            InitializeComponent();

            // This uses the application setting alone; OnInitializeModel narrows it further to
            // microwave detectors.
            btnUnitID.Visible = Properties.Settings.Default.AllowUnitIdModification;

            // Sync time control
            m_synchInfo = new SynchInfo();
            // SynchInfo's constructor resets before this handler is attached, so no event fires
            // then and the caption keeps its designer text until the reset in OnInitializeModel.
            m_synchInfo.Changed += new EventHandler(OnLastSyncChanged);

            Title = Properties.Resources.AdditionalSettings;
        }


        /// <summary>
        /// Gets or sets associated detector.
        /// </summary>
        public Detector Detector
        {
            get { return m_detector; }
            set
            {
                // Only stores the reference; events are attached in OnInitializeModel, not here.
                m_detector = value;
            }
        }

        /// <summary>
        /// Gets or sets control panel (panel should set before detector)
        /// </summary>
        public ControlPanel ControlPanel
        {
            get { return m_panel; }
            set { m_panel = value; }
        }

        public override string ImageKey
        {
            get { return "Settings"; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Skipped in the designer, where no detector is assigned.
            if (!DesignMode)
            {
                ApplyUiLanguage();
            }
        }

        private void ApplyUiLanguage()
        {
            // With no detector the null-conditional yields null, so the caption shows the title
            // and an empty second line; with a detector, InputLocations must have at least one
            // entry.
            UpdateLocationButton(Detector?.InputLocations[0].Value);
        }

        protected override void OnInitializeModel()
        {
            base.OnInitializeModel();

            // Sync
            m_synchInfo.ResetLastSyncTime();
            // This enables buttons the designer left disabled. btnAlarmSound is not in the list,
            // so it stays disabled and hidden, and UpdateAlarmTypeButton below may disable
            // btnAlarmType again.
            btnDetectorLocation.Enabled =
            btnAddress.Enabled =
            btnSyncDateTime.Enabled =
            btnBaudRate.Enabled =
            btnAlarmType.Enabled =
            btnAlarmDuration.Enabled =
            btnUnitID.Enabled = true;

            // Shown only when the detector is a MicrowaveDetector and the setting allows it.
            btnUnitID.Visible = Detector is MicrowaveDetector
                                && Properties.Settings.Default.AllowUnitIdModification;

            // Subscribe to notifications
            // baud rate
            Detector.BaseParameters.BaudRateIndex.ValueChanged += new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<int>>(OnBaudRateChanged);

            // detector address
            Detector.DetectorAddress.ValueChanged += new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<byte>>(OnDetectorAddressChanged);

            // relays
            Detector.RelaySettings.ValueChanged += new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<DetectorControlPanel.Model.Relays.RelayContactSettings>>(OnRelaySettingsChanged);

            // alarm duration
            Detector.BaseParameters.AlarmDuration.ValueChanged += new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<int>>(OnAlarmDurationValueChanged);

            // location
            Detector.InputLocations[0].ValueChanged += new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<string>>(OnLocationChanged);

            // Detector must be non-null here; every subscription and read above and below
            // dereferences it without a check.
            UpdateLocationButton(Detector.InputLocations[0].Value);

            // Init model
            m_address = Detector.DetectorAddress.Value;
            // Seeds the caches so the captions are right before the first change notification
            // arrives.
            m_alarmDuration = Detector.BaseParameters.AlarmDuration.Value;

            UpdateAddressButton();
            UpdateBaudRateButton(Detector.BaseParameters.BaudRateIndex.Value);

            UpdateAlarmTypeButton();

            UpdateAlarmDurationButton();
        }


        /// <summary>
        /// Each removal builds a new delegate, which still detaches because delegate equality
        /// compares target and method. Detector must still be the instance that was subscribed, or
        /// the old handlers stay attached.
        /// </summary>
        protected override void OnUninitializeModel()
        {
            // Sync ctrl
            m_synchInfo.ResetLastSyncTime();
            btnDetectorLocation.Enabled =
            btnAddress.Enabled =
            btnSyncDateTime.Enabled =
            btnBaudRate.Enabled =
            btnAlarmType.Enabled =
            btnAlarmDuration.Enabled =
            btnUnitID.Enabled = false;

            // Unsubscribe from notifications
            // baud rate
            Detector.BaseParameters.BaudRateIndex.ValueChanged -= new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<int>>(OnBaudRateChanged);

            // detector address
            Detector.DetectorAddress.ValueChanged -= new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<byte>>(OnDetectorAddressChanged);

            // relays
            Detector.RelaySettings.ValueChanged -= new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<DetectorControlPanel.Model.Relays.RelayContactSettings>>(OnRelaySettingsChanged);

            // alarm duration
            Detector.BaseParameters.AlarmDuration.ValueChanged -= new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<int>>(OnAlarmDurationValueChanged);

            // Location
            Detector.InputLocations[0].ValueChanged -= new EventHandler<DetectorControlPanel.Model.PropertyChangedEventArgs<string>>(OnLocationChanged);


            // Init model
            m_address = 0;
            // The address, alarm type and location captions are not refreshed here, so they keep
            // their last text.
            m_alarmDuration = 0;

            // -1 is below 1, so the button falls back to its bare title; the alarm duration
            // caption shows 0 through the formatter.
            UpdateBaudRateButton(-1);
            UpdateAlarmDurationButton();

            // The base is called last, the reverse of init, where it is called first.
            base.OnUninitializeModel();
        }


        #region Notification handlers
        private void OnDetectorAddressChanged(object sender, DetectorControlPanel.Model.PropertyChangedEventArgs<byte> e)
        {
            // The byte value widens to int for the cache.
            m_address = e.Value;
            UpdateAddressButton();
        }

        private void OnRelaySettingsChanged(object sender, DetectorControlPanel.Model.PropertyChangedEventArgs<RelayContactSettings> e)
        {
            m_relaySettings = e.Value;
            UpdateAlarmTypeButton();
        }

        private void OnAlarmDurationValueChanged(object sender, DetectorControlPanel.Model.PropertyChangedEventArgs<int> e)
        {
            m_alarmDuration = e.Value;
            UpdateAlarmDurationButton();
        }

        private void OnSynchronizeDateTimeRequestCompleted(object sender, EventArgs e)
        {
            // A sender that is not a CommandStatusInfo is ignored.
            CommandStatusInfo status = sender as CommandStatusInfo;
            if (null != status)
            {
                // The cast requires Tag to hold a DateTime; any other type throws
                // InvalidCastException.
                m_synchInfo.SetLastSyncTime((DateTime)status.Tag);
            }
        }

        private void OnLastSyncChanged(object sender, EventArgs e)
        {
            UpdateSyncDateTimeButton();
        }

        #endregion


        #region Update UI
        private void UpdateAddressButton()
        {
            string address;
            try
            {
                // The constructor may throw ArgumentOutOfRangeException; it runs before the
                // settings write, so an invalid address leaves the stored setting unchanged and
                // shows an empty second line.
                address = new DetectorAddress(m_address).ToString();
                // While the stored setting is the broadcast address, it is kept rather than
                // overwritten with the detector's address.
                if (Properties.Settings.Default.DetectorAddress != DetectorAddress.Broadcast)
                {
                    Properties.Settings.Default.DetectorAddress = m_address;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                address = String.Empty;
            }

            btnAddress.Text = String.Format("{0}{1}{2}",
                Properties.Resources.NetworkAddress,
                Environment.NewLine,
                address);
        }

        private void UpdateAlarmTypeButton()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Properties.Resources.AlarmType);
            sb.AppendFormat("{0}{1}", Environment.NewLine, m_relaySettings.GetDescription());

            // This overrides the blanket enable in OnInitializeModel: with zero relay contacts
            // there is nothing to configure.
            btnAlarmType.Enabled = (m_relaySettings.Count > 0);
            btnAlarmType.Text = sb.ToString();
        }

        private void UpdateSyncDateTimeButton()
        {
            // LastSyncTime returns the NA resource while no sync has been recorded since the last
            // reset.
            btnSyncDateTime.Text = String.Format("{0}{1}{2}: {3}",
                Properties.Resources.SynchronizeDateAndTime,
                Environment.NewLine,
                Properties.Resources.LastSyncDate,
                m_synchInfo.LastSyncTime());
        }

        private void UpdateAlarmDurationButton()
        {
            IValueFormatter formatter = new AlarmDurationFormatter();
            btnAlarmDuration.Text = String.Format("{0}{1}{2}",
                Properties.Resources.AlarmDuration,
                Environment.NewLine,
                formatter.Format(m_alarmDuration));
        }
        #endregion

        #region Synchronize date and time
        private void btnSyncDateTime_Click(object sender, EventArgs e)
        {
            // With no detector the click does nothing. Otherwise the request is only queued, and
            // the caption updates later through CommandCompleted.
            if (null != Detector)
            {
                CommandStatusInfo statusInfo = new CommandStatusInfo();
                statusInfo.CommandCompleted += new EventHandler(OnSynchronizeDateTimeRequestCompleted);

                SynchronizeDateTimeRequest request = new SynchronizeDateTimeRequest(Detector);
                request.StatusInfo = statusInfo;

                Detector.Communication.AddCommand(request);
            }
        }
        #endregion

        #region Baud rate
        private void UpdateBaudRateButton(int baudRateIndex)
        {
            // Indices below 1 are treated as no value. For example, the -1 passed on uninit shows
            // just "Baud rate" text from resources.
            if (baudRateIndex < 1 || null == m_panel)
            {
                btnBaudRate.Text = Properties.Resources.BaudRate;
                return;
            }

            string baudRate;
            try
            {
                // Any failure in the lookup, such as index 9 against a six-entry list, yields
                // "Unknown (9)" instead of an exception.
                baudRate = m_panel.AvailableBaudRates[baudRateIndex].ToString();
            }
            catch (Exception)
            {
                baudRate = String.Format("Unknown ({0})", baudRateIndex);
            }

            btnBaudRate.Text = String.Format("{0}{1}{2}",
                Properties.Resources.BaudRate,
                Environment.NewLine,
                baudRate);
        }

        private void btnBaudRate_Click(object sender, EventArgs e)
        {
            // m_panel and Detector are handed over as they are; the form is disposed when the
            // dialog closes.
            using (BaudRateForm form = new BaudRateForm(m_panel, Detector))
            {
                form.ShowDialog(this);
            }
        }

        private void OnBaudRateChanged(object sender, DetectorControlPanel.Model.PropertyChangedEventArgs<int> e)
        {
            UpdateBaudRateButton(e.Value);
        }
        #endregion


        private void btnAlarmDuration_Click(object sender, EventArgs e)
        {
            using (ParameterForm form = new ParameterForm(Detector, DetectorParameterId.AlarmSignalDuration, null))
            {
                System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();

                // Offers raw values 5 through 100 inclusive, 96 entries, each shown through
                // AlarmDurationFormatter.
                for (int i = 5; i <= 100; ++i)
                {
                    values.Add(i);
                }

                form.SetValues(m_alarmDuration, values.ToArray(), new AlarmDurationFormatter());
                form.ShowDialog(this);
            }
        }

        private void btnAlarmSound_Click(object sender, EventArgs e)
        {

        }

        private void btnAddress_Click(object sender, EventArgs e)
        {
            using (DetectorAddressForm form = new DetectorAddressForm(Detector))
            {
                form.ShowDialog(this);
            }
        }

        private void btnDetectorLocation_Click(object sender, EventArgs e)
        {
            using (DetectorLocationForm form = new DetectorLocationForm(Detector, 0))
            {
                form.ShowDialog(this);
            }
        }

        private void btnUnitID_Click(object sender, EventArgs e)
        {
            // Unit IDs exist only on microwave detectors; any other detector type is ignored.
            MicrowaveDetector microwaveDetector = Detector as MicrowaveDetector;
            if (null == microwaveDetector)
            {
                return;
            }

            using (ParameterListForm form = new ParameterListForm(Detector, DetectorParameterId.UnitID))
            {
                // The current unit ID preselects the list, and UnitIdFormatter renders each value.
                form.SetValues(microwaveDetector.Parameters.UnitId.Value, UnitId.GetValues(), new UnitIdFormatter());
                form.ShowDialog(this);
            }
        }

        private void btnAlarmType_Click(object sender, EventArgs e)
        {
            using (RelayContactForm form = new RelayContactForm(Detector))
            {
                // The form starts from the cached relay settings, not from a fresh read of the
                // detector.
                form.SetValues(m_relaySettings);
                form.ShowDialog(this);
            }
        }

        private void OnLocationChanged(object sender, DetectorControlPanel.Model.PropertyChangedEventArgs<string> e)
        {
            UpdateLocationButton(e.Value);
        }

        private void UpdateLocationButton(string text)
        {
            // Caption and location on two lines, as on an input's settings tab.
            btnDetectorLocation.Text = String.Format("{0}{1}{2}",
                Properties.Resources.DetectorLocation,
                Environment.NewLine,
                text);
        }
    }

    #region Internal Classes
    /// <summary>
    /// Holds the last sync timestamp, with DateTime.MinValue meaning none recorded. Every set or
    /// reset raises Changed, even when the value has not changed.
    /// </summary>
    internal class SynchInfo
    {
        public event EventHandler Changed;

        /// <summary>
        /// Constructor
        /// </summary>
        public SynchInfo()
        {
            // Default value
            ResetLastSyncTime();
        }

        /// <summary>
        /// Sets new last sync time
        /// </summary>
        /// <param name="time"></param>
        public void SetLastSyncTime(DateTime time)
        {
            m_timeStamp = time;

            if (null != Changed)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resets last sync time to default value
        /// </summary>
        public void ResetLastSyncTime()
        {
            m_timeStamp = DateTime.MinValue;
            if (null != Changed)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets last sync time
        /// </summary>
        /// <returns></returns>
        public String LastSyncTime()
        {
            // The MinValue sentinel maps to the NA resource; any other value goes through the
            // shared date formatting.
            if (DateTime.MinValue == m_timeStamp)
            {
                return Properties.Resources.NA;
            }

            return UiUtilities.FormatDateTime(m_timeStamp);
        }

        private DateTime m_timeStamp;
    }
    #endregion
}
