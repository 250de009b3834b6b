/*
 * Runs the detector control panel window. On load it sets culture and logging, builds the
 * ControlPanel model, reads the saved communication settings and two preset files, then starts
 * Polling.DoPolling on a BackgroundWorker. A Connected status asks the model to create a detector.
 * Its DetectorCreated event builds the navigation tree, its views and the info panel. Disconnected
 * or Connecting destroys the detector, and DetectorDestroyed tears all of those down again. A
 * timer forwards ticks to the info panel and the selected view. Changing settings or closing the
 * form stops the worker and waits for it before the polling settings or the model are touched.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Settings;
using DetectorControlPanel.UI;
using DetectorControlPanel.UI.Trend;

namespace DetectorControlPanel
{
    internal partial class MainForm : Form
    {
        /// <summary>
        /// Owns polling, presets and baud rate validation. It is created in OnLoad and disposed in
        /// Dispose, so it is null until the form has loaded.
        /// </summary>
        private ControlPanel m_controlPanel;
        /// <summary>
        /// The view whose tree node is selected. It receives timer ticks and is cleared as soon as
        /// the detector is destroyed, so ticks stop reaching views that are about to be disposed.
        /// </summary>
        private IDetectorView m_activeView;
        /// <summary>
        /// The info panel, placed in row 1 of the left table between the tree and the settings
        /// button. It is also added last to m_views, so it gets both its own teardown and timer
        /// calls.
        /// </summary>
        private DetectorInfoCtrl m_detectorInfoCtrl;
        /// <summary>
        /// Every view built for the current detector. Navigation views come first in tree order,
        /// then the info control.
        /// </summary>
        private readonly List<IDetectorView> m_views = new List<IDetectorView>();
        /// <summary>
        /// Runs the polling loop off the UI thread. Cancellation is enabled so that a settings
        /// change and form closing can stop it.
        /// </summary>
        private readonly BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Shown only in developer mode. It is kept so that a second click raises the existing
        /// window instead of opening another.
        /// </summary>
        private CommunicationStatisticsForm m_communicationStatisticsForm;
        
        #region Ctors

        /// <summary>
        /// Registers the status and section icons in the tree's image list under string keys.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            if (!DesignMode)
            {
                Icon = DetectorControlPanel.Properties.Resources.App;
            }

            imageList1.Images.Add("StatusAlarm", DetectorControlPanel.Properties.Resources.StatusAlarm);
            imageList1.Images.Add("StatusOK", DetectorControlPanel.Properties.Resources.StatusOK);
            imageList1.Images.Add("StatusWarning", DetectorControlPanel.Properties.Resources.StatusWarning);
            imageList1.Images.Add("EventLog", DetectorControlPanel.Properties.Resources.EventLog_32x);
            imageList1.Images.Add("Settings", DetectorControlPanel.Properties.Resources.Settings_32x);
            imageList1.Images.Add("InfraredDevice_32x", DetectorControlPanel.Properties.Resources.InfraredDevice_32x);
            imageList1.Images.Add("Tribo_32x", DetectorControlPanel.Properties.Resources.Tribo_32x);
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Startup order matters here. Culture comes before the title, the model before the
        /// settings that validate against it, and the preset files before polling starts. Any
        /// failure in the settings or preset steps shows an error and exits.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer none of the runtime model, files or worker are created.
            if (DesignMode)
            {
                return;
            }

            Logger.InitLogger();
            // The size reached after InitializeComponent becomes the smallest size the user can
            // shrink the window to.
            MinimumSize = Size;

            // The saved LCID is applied before SetTitle so that the title is chosen for that
            // culture.
            Globalization.CultureManager.Instance.SetCulture(DetectorControlPanel.Properties.Settings.Default.LCID);
            SetTitle();

            m_controlPanel = new ControlPanel();
            m_controlPanel.Initialize();
            // Both handlers are attached before the worker starts at the end of this method, so a
            // detector created from the first status change is already seen here.
            m_controlPanel.DetectorCreated += OnDetectorCreated;
            m_controlPanel.DetectorDestroyed += OnDetectorDestroyed;

            CommunicationSettings communicationSettings;
            try
            {
                // Setting BaudRate runs the model's validation. Any exception from these saved
                // values shows the error form and ends the application instead of polling with bad
                // settings.
                communicationSettings = new CommunicationSettings(m_controlPanel)
                {
                    DetectorAddress = DetectorControlPanel.Properties.Settings.Default.DetectorAddress,
                    BaudRate = DetectorControlPanel.Properties.Settings.Default.BaudRate,
                    PortName = DetectorControlPanel.Properties.Settings.Default.PortName
                };
            }
            catch (Exception ex)
            {
                using (ErrorForm errorForm = new ErrorForm())
                {
					errorForm.Initialize("There was an error while communicating with detector", ex);
					errorForm.ShowDialog(this);
                }
                // Exit only queues the shutdown, so the return is needed to keep the rest of
                // OnLoad from starting polling anyway.
                Application.Exit();
                return;
            }

			// Both preset files are looked up in a Presets folder next to the executable, whatever
			// the current working directory is.
			string presetsPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Presets");
			try
            {
                string path = Path.Combine(presetsPath, "MicrowaveDetectors.xml");
                // Loading microwave detector presets is required. A missing or unreadable file
                // ends the application after the message.
                m_controlPanel.PresetsCollection.Load(path);
            }
            catch (Exception ex)
            {
				ShowError("Can't load microwave detector presets", ex);
                Application.Exit();
                return;
            }

			try
			{
				string path = Path.Combine(presetsPath, "FenceTypes.xml");
				m_controlPanel.TriboFenceTypesPresets.Load(path);
			}
			catch (Exception ex)
			{
				ShowError("Can't load triboelectric detector presets", ex);
				Application.Exit();
				return;
			}

            // The status handler is attached before the settings are applied and the worker
            // starts, so the first status change is not missed.
            m_controlPanel.Polling.CommunicationStatusChanged += OnCommunicationStatusChanged;
            m_controlPanel.Polling.SetSettings(communicationSettings);

            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.DoWork += OnBackgroundWorkerDoWork;
            m_backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
            // Polling starts only after settings are in place. The timer is enabled right after,
            // so ticks can arrive before any detector exists; timer1_Tick handles that by checking
            // for null.
            m_backgroundWorker.RunWorkerAsync();
            timer1.Enabled = true;

            // The port and baud labels are filled once now, then refreshed each time the message
            // loop goes idle.
            UpdateStatusBar();
            Application.Idle += OnApplicationIdle;

            // A later culture switch re-applies the title and button text through the same method
            // used here.
            Globalization.CultureManager.Instance.CurrentCultureChanged += OnCurrentCultureChanged;
            ApplyUiLanguage();
        }

		private void OnCurrentCultureChanged(object sender, EventArgs e)
		{
			ApplyUiLanguage();
		}

		private void ApplyUiLanguage()
		{
			SetTitle();

			// The button caption is the localized resource text followed by "...".
			btnSettings.Text = string.Format("{0}...", DetectorControlPanel.Properties.Resources.CommunicationSettings);
		}

		private void ShowError(string context, Exception exception)
		{
			// The {1} placeholder appears twice, which puts a blank line between the context and
			// the exception text. For example, "Can't load microwave detector presets", an empty
			// line, then the exception message.
			string message = string.Format("{0}{1}{1}{2}", context, Environment.NewLine, exception.Message);
			MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// The base call runs first so that FormClosing handlers can set Cancel. Teardown happens
		/// only if the close goes ahead.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (e.Cancel == false)
            {
                timer1.Enabled = false;
                // Detaching first means no status change raised while the worker winds down can
                // create or destroy a detector.
                m_controlPanel.Polling.CommunicationStatusChanged -= OnCommunicationStatusChanged;
                if (m_backgroundWorker.IsBusy)
                {
                    // Waits, as a change of the settings does, for the polling loop to finish
                    // before the control panel below is torn down.
                    m_backgroundWorker.CancelAsync();
                    while (m_backgroundWorker.IsBusy)
                    {
                        // BackgroundWorker clears IsBusy only when its completion is posted back
                        // to this thread, so the loop must pump messages or it would wait forever.
                        Application.DoEvents();
                    }
                }

                // Reached only after polling has stopped, so the model is not uninitialized while
                // DoPolling still uses it.
                m_controlPanel.Uninitialize();

                m_controlPanel.DetectorCreated -= OnDetectorCreated;
                m_controlPanel.DetectorDestroyed -= OnDetectorDestroyed;
            }
        }
        
        /// <summary>
        /// Teardown runs in this order: clear the active view, release the info control, empty the
        /// tree, release every remaining view, then put the about control back as the right-hand
        /// placeholder.
        /// </summary>
        private void OnDetectorDestroyed(object sender, EventArgs e)
        {
            m_activeView = null;

            if (m_detectorInfoCtrl != null)
            {
                // The info control's model is released and its Detector reference cleared before
                // it is disposed.
                m_detectorInfoCtrl.UninitializeModel();
                m_detectorInfoCtrl.Detector = null;
                m_detectorInfoCtrl.Dispose();
                m_views.Remove(m_detectorInfoCtrl);
                m_detectorInfoCtrl = null;
            }

            navigationTreeView1.Nodes.Clear();

            // The info control was taken out of m_views above, so only the navigation views are
            // torn down here.
            foreach (IDetectorView view in m_views)
            {
                // Each view is deactivated before its model is released and before it is disposed.
                view.Deactivate();
                view.UninitializeModel();
                view.Dispose();
            }

            m_views.Clear();

            // AfterSelect clears the right panel without disposing its controls, so the about
            // control can usually be re-added. The check skips it if it has been disposed.
            if (aboutCtrl1 != null && !aboutCtrl1.IsDisposed)
            {
                aboutCtrl1.Dock = DockStyle.Fill;
                splitContainer1.Panel2.Controls.Add(aboutCtrl1);
            }
        }

        /// <summary>
        /// The factory returns each view paired with a nesting level. Views are added to the tree
        /// and m_views first, their models are initialized next, then the first node is selected,
        /// and the info panel is created last.
        /// </summary>
        private void OnDetectorCreated(object sender, DetectorCreatedEventArgs e)
        {
            var views = DetectorViewFactory.CreateViews(m_controlPanel, e.Detector);

            // Batching the node additions between BeginUpdate and EndUpdate makes the tree redraw
            // once instead of once per node.
            navigationTreeView1.BeginUpdate();
            try
            {
                foreach (var pair in views)
                {
                    AddView(pair);
                }
            }
            finally
            {
                navigationTreeView1.EndUpdate();
            }

            // At this point m_views holds only the navigation views; the info control is
            // initialized separately below.
            foreach (var view in m_views)
            {
                view.InitializeModel();
            }

            if (navigationTreeView1.Nodes.Count > 0)
            {
                // Setting SelectedNode raises AfterSelect, which docks this first view in the
                // right panel and activates it.
                navigationTreeView1.SelectedNode = navigationTreeView1.Nodes[0];
            }

            m_detectorInfoCtrl = DetectorViewFactory.CreateInfoView(e.Detector);
            m_detectorInfoCtrl.Dock = DockStyle.Fill;
            m_detectorInfoCtrl.AutoSize = true;
            // Cell (column 0, row 1) sits between the tree in row 0 and the settings button in row
            // 2.
            tableLayoutPanel1.Controls.Add(m_detectorInfoCtrl, 0, 1);
            // The Detector is assigned before InitializeModel runs for this control.
            m_detectorInfoCtrl.Detector = e.Detector;
            m_detectorInfoCtrl.InitializeModel();
            m_views.Add(m_detectorInfoCtrl);
        }

        /// <summary>
        /// Item2 of 0 makes a top-level node. Any larger value makes a child of the last top-level
        /// node. For example, the pairs (A,0), (B,1), (C,1), (D,0) give A with children B and C,
        /// then D. A nested pair needs a top-level node before it, or the index below is -1.
        /// </summary>
        private void AddView(Tuple<IDetectorView, int> pair)
        {
            IDetectorView view = pair.Item1;
            DetectorViewTreeNode node = new DetectorViewTreeNode(view);
            node.Text = view.Title;
            if (pair.Item2 > 0)
            {
                int index = navigationTreeView1.Nodes.Count - 1;
                TreeNode parent = navigationTreeView1.Nodes[index];
                parent.Nodes.Add(node);
                // The tree shows no plus/minus buttons, so children are expanded at once to stay
                // reachable.
                parent.ExpandAll();
            }
            else
            {
                navigationTreeView1.Nodes.Add(node);
            }

            m_views.Add(view);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Application.Idle and the culture manager outlive this form, so their handlers are
            // detached once it has closed.
            Application.Idle -= OnApplicationIdle;
            Globalization.CultureManager.Instance.CurrentCultureChanged -= OnCurrentCultureChanged;

            base.OnClosed(e);

            try
            {
                // The user's settings are saved on close. A save failure goes only to the console
                // and does not interrupt shutdown.
                DetectorControlPanel.Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Disconnected and Connecting both close the detector forms and destroy the current
        /// detector, so views never outlive a lost or restarting connection. Connected builds a new
        /// detector from the address and device type carried by the event.
        /// </summary>
        private void OnCommunicationStatusChanged(object sender, CommunicationStatusChangedEventArgs e)
        {
            switch (e.CommunicationStatus)
            {
                case CommunicationStatus.Disconnected:
                    toolStripStatusLabel1.Image = DetectorControlPanel.Properties.Resources.StatusCriticalError_16x;
                    // A Disconnected status with an error shows the error's message in the status
                    // label; without one it shows the plain "Disconnected" text.
                    if (null == e.Error)
                    {
                        toolStripStatusLabel1.Text = DetectorControlPanel.Properties.Resources.Disconnected;
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = e.Error.Message;
                    }
                    CloseChildForms();
                    m_controlPanel.DestroyDetector();
                    break;
                case CommunicationStatus.Connecting:
                    toolStripStatusLabel1.Image = DetectorControlPanel.Properties.Resources.Refresh_16x;
                    toolStripStatusLabel1.Text = string.Format("{0}...", DetectorControlPanel.Properties.Resources.Connecting);
                    m_controlPanel.DestroyDetector();
                    CloseChildForms();
                    break;
                case CommunicationStatus.Connected:
                    toolStripStatusLabel1.Text = DetectorControlPanel.Properties.Resources.Connected;
                    toolStripStatusLabel1.Image = DetectorControlPanel.Properties.Resources.StatusOK_16x;
                    m_controlPanel.CreateDetector(e.DetectorAddress, e.DeviceTypeId);
                    break;
            }
        }

        private void CloseChildForms()
        {
            // OpenForms is copied to an array first, because closing a form removes it from that
            // collection while it is being enumerated.
            Form[] openForms = new Form[Application.OpenForms.Count];
            ((System.Collections.ICollection)Application.OpenForms).CopyTo(openForms, 0);
            foreach (Form f in openForms)
            {
                // Only forms derived from DetectorBaseForm are closed; the main window and other
                // forms stay open.
                if (f is DetectorBaseForm)
                {
                    f.Close();
                }
            }
        }

        private void OnApplicationIdle(object sender, EventArgs e)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// This is called when polling ends for any reason. e.Error holds an exception thrown
        /// inside DoPolling and is shown in the same error form used at startup.
        /// </summary>
        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            toolStripStatusLabel1.Text = "Stopped";

            if (e.Error != null)
            {
                using (ErrorForm errorForm = new ErrorForm())
                {
					errorForm.Initialize("There was an error while communicating with detector", e.Error);
					errorForm.ShowDialog(this);
                }
            }
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
            // The worker and its event args are handed to DoPolling.
            m_controlPanel.Polling.DoPolling(sender as BackgroundWorker, e);
        }

        /// <summary>
        /// The dialog opens with the saved port, baud rate and address. On OK the worker is stopped
        /// and waited for, the new settings are applied and polling restarts. The new values are
        /// then stored in the user settings whether or not that restart threw.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            using (var form = new SettingsForm(m_controlPanel))
            {
                form.CommunicationSettings.PortName = DetectorControlPanel.Properties.Settings.Default.PortName;
                form.CommunicationSettings.BaudRate = DetectorControlPanel.Properties.Settings.Default.BaudRate;
                form.CommunicationSettings.DetectorAddress = DetectorControlPanel.Properties.Settings.Default.DetectorAddress;
                if (DialogResult.OK == form.ShowDialog(this))
                {
                    // Polling settings are changed only after the loop has finished, and the same
                    // DoEvents wait as in OnFormClosing is needed for IsBusy to clear.
                    m_backgroundWorker.CancelAsync();
                    while (m_backgroundWorker.IsBusy)
                    {
                        Application.DoEvents();
                    }

                    try
                    {
                        m_controlPanel.Polling.SetSettings(form.CommunicationSettings);
                        m_backgroundWorker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    DetectorControlPanel.Properties.Settings.Default.PortName = form.CommunicationSettings.PortName;
                    DetectorControlPanel.Properties.Settings.Default.BaudRate = form.CommunicationSettings.BaudRate;
                    DetectorControlPanel.Properties.Settings.Default.DetectorAddress = form.CommunicationSettings.DetectorAddress;
                }
            }
        }

        private void UpdateStatusBar()
        {
            // The port label comes from the saved settings, while the baud label comes from what
            // the polling object currently reports.
            tsSerialPort.Text = DetectorControlPanel.Properties.Settings.Default.PortName;
            tsBaudRate.Text = m_controlPanel.Polling.BaudRate.ToString();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Runs on the UI thread. Either target may be null before the first detector is connected
        /// or after one is destroyed.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_detectorInfoCtrl != null)
            {
                m_detectorInfoCtrl.OnTimer();
            }

            if (m_activeView != null)
            {
                m_activeView.OnTimer();
            }
        }

        private void tsSerialPort_Click(object sender, EventArgs e)
        {
            // Outside developer mode, clicking the port label does nothing.
            if (!DetectorControlPanel.Properties.Settings.Default.DeveloperMode)
            {
                return;
            }

            // An instance whose window handle doesn't exist is disposed and dropped, so a fresh
            // one is created below instead of trying to raise it.
            if (m_communicationStatisticsForm != null && !m_communicationStatisticsForm.IsHandleCreated)
            {
                m_communicationStatisticsForm.Dispose();
                m_communicationStatisticsForm = null;
            }

            if (m_communicationStatisticsForm == null)
            {
                m_communicationStatisticsForm = new CommunicationStatisticsForm();
                m_communicationStatisticsForm.Show(this);
            }
            else
            {
                m_communicationStatisticsForm.BringToFront();
                m_communicationStatisticsForm.Activate();
            }
        }

        /// <summary>
        /// The right panel is emptied first, which also removes the about control. The previous
        /// view is then deactivated, and the new one is taken from the node's Tag. A view that is a
        /// Control is docked to fill the panel; every view found is activated, whether or not it is
        /// a Control.
        /// </summary>
        private void navigationTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            splitContainer1.Panel2.Controls.Clear();

            if (m_activeView != null)
            {
                m_activeView.Deactivate();
            }

            if (e.Node == null)
            {
                return;
            }

            m_activeView = e.Node.Tag as IDetectorView;
            if (m_activeView != null)
            {
                Control ctrl = m_activeView as Control;
                if (ctrl != null)
                {
                    ctrl.Dock = DockStyle.Fill;
                    splitContainer1.Panel2.Controls.Add(ctrl);
                }

                m_activeView.Activate();
            }
        }

        private void splitContainer1_Panel2_ControlAdded(object sender, ControlEventArgs e)
        {
            ShowOrHideAboutCtrl(e);
        }
        private void splitContainer1_Panel2_ControlRemoved(object sender, ControlEventArgs e)
        {
            ShowOrHideAboutCtrl(e);
        }
        private void ShowOrHideAboutCtrl(ControlEventArgs e)
        {
        }

        /// <summary>
        /// The components created by InitializeComponent are disposed first, then the model, which
        /// is nulled so a second dispose skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing && m_controlPanel != null)
            {
                m_controlPanel.Dispose();
                m_controlPanel = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        private void SetTitle()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            // The Cyrillic title is used only when such a culture is both selected and loaded;
            // otherwise the English title is used.
            string title = Globalization.CultureManager.IsCyrillicCultureSelectedAndLoaded() ?
                string.Format("Программа настройки ПЕРИМЕТР {0}", version.ToString(3)) :
                string.Format("Perimeter Windows Software {0}", version.ToString(3));
            this.Text = title;
        }
    }
}
