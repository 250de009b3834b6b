/*
 * Turns a DetectorParameterId into a display label. Most ids map to localized resource strings,
 * and the three thresholds combine the Threshold text with a suffix resource. Three more ids use
 * fixed English text from a dictionary, and anything else falls back to the enum's own text.
 */
using System;
using System.Collections.Generic;

using DetectorControlPanel.Properties;

namespace DetectorControlPanel.Model
{
    internal static class ParameterDescription
    {
        /// <summary>
        /// Runs once before GetDescription is first used and fills the fallback dictionary.
        /// </summary>
        static ParameterDescription()
        {
            m_descriptions = new Dictionary<DetectorParameterId, string>
            {
                {DetectorParameterId.ActionCountF1, "Overcome Action Time"},
                {DetectorParameterId.ActionCountF2, "Destruction Action Time"},
                {DetectorParameterId.LogicalAddress, "Network Address"}
            };
        }

        public static string GetDescription(DetectorParameterId parameterId)
        {
            switch (parameterId)
            {
                case DetectorParameterId.AlarmSignalDuration:
                    return Resources.AlarmDuration;

                case DetectorParameterId.AlarmRule:
                    return Resources.AlarmRule;

                case DetectorParameterId.BaudRate:
                    return Resources.BaudRate;

                // F1 ids map to overcome or overcoming resources and F2 ids to destruction
                // resources, for hardness, threshold and time alike.
                case DetectorParameterId.FenceHardnessF1:
                    return Resources.OvercomeFenceHardness;

                case DetectorParameterId.FenceHardnessF2:
                    return Resources.DestructionFenceHardness;

                case DetectorParameterId.FenceThresholdF1:
                    return Resources.OvercomeThreshold;

                case DetectorParameterId.FenceThresholdF2:
                    return Resources.DestructionThreshold;

                case DetectorParameterId.FenceType:
                    return Resources.FenceType;

                case DetectorParameterId.Gain:
                    return Resources.Gain;

                case DetectorParameterId.MaximalOvercomingSpeed:
                    return Resources.MaximalOvercomingSpeed;

                case DetectorParameterId.MinimalOvercomingSpeed:
                    return Resources.MinimalOvercomingSpeed;

                case DetectorParameterId.OvercomingTimeF1:
                    return Resources.OvercomingTime;

                case DetectorParameterId.OvercomingTimeF2:
                    return Resources.DestructionTime;

                case DetectorParameterId.Sensitivity:
                    return Resources.Sensitivity;

                case DetectorParameterId.SetupMethod:
                    return Resources.SetupMethod;

                case DetectorParameterId.TemperatureCorrection:
                    return Resources.TemperatureCorrection;

                case DetectorParameterId.ThresholdHl:
                    // Each threshold label is the Threshold resource, a space and a suffix
                    // resource, so the three labels share one word and differ only in the suffix.
                    return string.Format("{0} {1}", Resources.Threshold, Resources.HL);

                case DetectorParameterId.ThresholdLl:
                    return string.Format("{0} {1}", Resources.Threshold, Resources.LL);

                case DetectorParameterId.ThresholdPl:
                    return string.Format("{0} {1}", Resources.Threshold, Resources.PL);

                case DetectorParameterId.UnitID:
                    return Resources.UnitID;

                case DetectorParameterId.ZoneLength:
                    return Resources.ZoneLength;
                default:
                    // Maybe we have something less descriptive in our cache?
                    string desc;
                    // Ids in neither the switch nor the dictionary use Enum.ToString, which gives
                    // the member name, or the number for an undefined value. ActionCountF1, by
                    // contrast, gives Overcome Action Time.
                    if (!m_descriptions.TryGetValue(parameterId, out desc))
                    {
                        desc = parameterId.ToString();
                    }
                    return desc;
            }
        }
        /// <summary>
        /// Nothing writes to this dictionary after the static constructor, so every later access
        /// only reads it.
        /// </summary>
        private static readonly Dictionary<DetectorParameterId, string> m_descriptions;
    }
}
