using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Model.Triboelectric.Presets;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Setup method dialog of both detector kinds. On OK the method goes with what it implies from
	/// the presets: microwave Auto brings the sensitivity and thresholds of the current zone
	/// length, microwave Manual the listed sensitivity nearest to the current one with its
	/// thresholds, and triboelectric Auto the fence type nearest to the input's with that preset's
	/// values. Without presets only the method goes.
	/// </summary>
	internal class SetupMethodForm : ParameterListForm, IValueFormatter
	{
		private readonly MicrowaveDetector m_microwaveDetector;
		private readonly SensitivityPresets m_sensitivityPresets;
		private TriboelectricDetector m_triboelectricDetector;
		private FenceTypePresets m_fenceTypePresets;

		public SetupMethodForm(MicrowaveDetector detector, SensitivityPresets presets)
			: base(detector, DetectorParameterId.SetupMethod)
		{
			m_microwaveDetector = detector;
			m_sensitivityPresets = presets;
		}

		/// <summary>
		/// Init gives the presets; SetValues offers the triboelectric methods.
		/// </summary>
		public SetupMethodForm(TriboelectricDetector detector)
			: base(detector, DetectorParameterId.SetupMethod)
		{
		}

		public void Init(TriboelectricDetector detector, FenceTypePresets presets)
		{
			m_triboelectricDetector = detector;
			m_fenceTypePresets = presets;
		}

		/// <summary>
		/// Offers the four microwave methods, named by this form as their formatter.
		/// </summary>
		public void SetValue(int value)
		{
			int[] methods =
			{
				Model.Microwave.SetupMethod.Auto,
				Model.Microwave.SetupMethod.Manual,
				Model.Microwave.SetupMethod.Special1,
				Model.Microwave.SetupMethod.Special2
			};
			SetValues(value, methods, this);
		}

		string IValueFormatter.Format(int v)
		{
			return Model.Microwave.SetupMethod.ToString(v);
		}

		protected override void OnBeforeSendSetParametersRequest(int value, ParameterSet set)
		{
			if (m_sensitivityPresets != null)
			{
				if (Model.Microwave.SetupMethod.Auto == value)
				{
					SetZoneSensitivity(set, m_sensitivityPresets, m_microwaveDetector.Parameters.ZoneLength.Value);
				}
				else if (Model.Microwave.SetupMethod.Manual == value)
				{
					int sensitivity;
					int sensitivityIndex;
					m_sensitivityPresets.Thresholds.GetNearestSensitivity(
						m_microwaveDetector.Parameters.Sensitivity.Value, out sensitivity, out sensitivityIndex);
					set.SetParameter(DetectorParameterId.Sensitivity, sensitivity);
					SetThresholds(set, m_sensitivityPresets, sensitivity);
				}
			}
			else if (m_fenceTypePresets != null && Model.Triboelectric.SetupMethod.Auto == value)
			{
				// As FenceTypeForm sends a chosen fence type.
				FenceType fenceType = m_fenceTypePresets.GetNearestFenceType(
					m_triboelectricDetector.Inputs[InputIndex].Parameters.FenceTypeId.Value);
				set.SetParameter(DetectorParameterId.FenceType, fenceType.FenceTypeId);
				FenceTypeUtilities.SetFenceTypeParameters(set, fenceType);
			}
		}
	}
}
