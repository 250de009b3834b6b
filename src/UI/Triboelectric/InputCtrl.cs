/*
 * Tab control that mirrors one detector input's state: its mode or hardware failure as the status
 * line, and its setup method as a second status line that also shows or hides setup-dependent
 * views. Detector and InputIndex must be set before InitializeModel, which subscribes to three
 * change events on that input and paints the current values. UninitializeModel unsubscribes from
 * the input at the same index, so InputIndex should not change in between.
 */
using System;
using System.Windows.Forms;

using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using System.Globalization;

namespace DetectorControlPanel.UI.Triboelectric
{
	/// <summary>
	/// Компонент "Входной канал" OIS TriboElectric
	/// </summary>
	internal class InputCtrl : TabViewCtrl
	{
		TriboelectricDetector m_detector;
		/// <summary>
		/// Last known mode and hardware status, cached because each change event carries only one
		/// of them while UpdateStatus needs both.
		/// </summary>
		Mode m_mode;
		HardwareStatus m_hardwareStatus;

		/// <summary>
		/// OIS детектор
		/// </summary>
		public TriboelectricDetector Detector
		{
			get { return m_detector;  }
			set 
			{
				this.m_detector = value;  
			}
		}

		/// <summary>
		/// Индекс канала входа (секции) детектора
		/// </summary>
		public int InputIndex { get; set; }

		public override void InitializeModel()
		{
			base.InitializeModel();

			Input input = Detector.Inputs[InputIndex];
			input.Mode.ValueChanged += OnInputModeChanged;

			input.HardwareStatus.ValueChanged += OnHardwareStatusChanged;

			input.Parameters.SetupMethod.ValueChanged += OnSetupMethodChanged;

			m_mode = input.Mode.Value;
			m_hardwareStatus = input.HardwareStatus.Value;
			UpdateStatus();

			UpdateSetupMethodText (input.Parameters.SetupMethod.Value);
		}

		public override void UninitializeModel()
		{
			if (Detector != null)
			{
				Input input = Detector.Inputs[InputIndex];
				input.Mode.ValueChanged -= OnInputModeChanged;
				input.HardwareStatus.ValueChanged -= OnHardwareStatusChanged;
				input.Parameters.SetupMethod.ValueChanged -= OnSetupMethodChanged;
			}
			base.UninitializeModel();
		}

		void OnInputModeChanged(object sender, PropertyChangedEventArgs<Mode> e)
		{
			m_mode = e.Value;
			UpdateStatus();
		}

		void OnHardwareStatusChanged(object sender, PropertyChangedEventArgs<HardwareStatus> e)
		{
			m_hardwareStatus = e.Value;
			UpdateStatus();
		}

		void UpdateStatus()
		{
			// A hardware failure takes priority: its description and a warning icon replace the
			// mode text and mode icon.
			Failure = m_hardwareStatus.Failure;
			if (m_hardwareStatus.Failure)
			{
				Status = m_hardwareStatus.Description;

				ImageKey = "StatusWarning";
			}
			else
			{
				// Режим OIS
				Status = m_mode.ToString().ToUpper(CultureInfo.InvariantCulture);

				ImageKey = UiUtilities.GetImageKey(m_mode);
			}
		}

		void OnSetupMethodChanged(object sender, PropertyChangedEventArgs<Int32> e)
		{
			UpdateSetupMethodText(e.Value);
		}

		void UpdateSetupMethodText(int setupMethod)
		{
			Status2 = SetupMethod.ToString(setupMethod);

			// Only views implementing ISupportedSetupMethod are shown or hidden; other views keep
			// their visibility.
			foreach (IDetectorView view in Views)
			{
				ISupportedSetupMethod setupMethodView = view as ISupportedSetupMethod;
				if (setupMethodView != null)
					ShowView(view, setupMethodView.IsSetupMethodSupported(setupMethod));
			}
		}
	}
}
