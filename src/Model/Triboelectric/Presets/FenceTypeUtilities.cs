/*
 * Copies one fence-type preset into a parameter set. The gain is set once, the Overcome action's
 * values go to the F1 ids, and the Desctruction action's values go to the F2 ids.
 */
using DetectorControlPanel.Protocol;
namespace DetectorControlPanel.Model.Triboelectric.Presets
{
	internal static class FenceTypeUtilities
	{
		public static void SetFenceTypeParameters(ParameterSet parameterSet, FenceType fenceType)
		{
			parameterSet.SetParameter(DetectorParameterId.Gain, fenceType.Gain);
			parameterSet.SetParameter(DetectorParameterId.FenceHardnessF1, fenceType.Overcome.Hardness);
			parameterSet.SetParameter(DetectorParameterId.FenceHardnessF2, fenceType.Desctruction.Hardness);
			parameterSet.SetParameter(DetectorParameterId.FenceThresholdF1, fenceType.Overcome.Threshold);
			parameterSet.SetParameter(DetectorParameterId.FenceThresholdF2, fenceType.Desctruction.Threshold);
			// The overcoming-time parameter takes the preset's Duration, not its ActionTime.
			parameterSet.SetParameter(DetectorParameterId.OvercomingTimeF1, fenceType.Overcome.Duration);
			parameterSet.SetParameter(DetectorParameterId.OvercomingTimeF2, fenceType.Desctruction.Duration);
			// ActionNumber becomes the count and ActionTime the duration. For example, number 3
			// and time 20 pack to (3 << 16) | 20 = 196628.
			ActionSeries overcomeSeries = new ActionSeries(fenceType.Overcome.ActionNumber, fenceType.Overcome.ActionTime);
			parameterSet.SetParameter(DetectorParameterId.ActionCountF1, overcomeSeries.AsInt);
			ActionSeries destructionSeries = new ActionSeries(fenceType.Desctruction.ActionNumber, fenceType.Desctruction.ActionTime);
			parameterSet.SetParameter(DetectorParameterId.ActionCountF2, destructionSeries.AsInt);
		}
	}
}
