/*
 * Lists detector parameter identifiers, several in F1/F2 pairs. Values are implicit from 0 in
 * declaration order, so inserting or reordering members renumbers every one after it.
 */
namespace DetectorControlPanel.Model
{
  using DetectorControlPanel.Protocol;
  using DetectorControlPanel.UI;

  internal enum DetectorParameterId
  {
    BaudRate,
    SignalBufferDivider,
    AlarmSignalDuration,
    SetupMethod,
    ZoneLength,
    Sensitivity,
    ThresholdPl,
    ThresholdLl,
    ThresholdHl,
    MinimalOvercomingSpeed,
    MaximalOvercomingSpeed,
    Gain,
    AlarmRule,
    TemperatureCorrection,
    FenceType,
    FenceHardnessF1,
    FenceHardnessF2,
    FenceThresholdF1,
    FenceThresholdF2,
    OvercomingTimeF1,
    OvercomingTimeF2,
    ActionCountF1,
    ActionCountF2,
    LogicalAddress,
    UnitID,
  }
}
