/*
 * Holds three integer detector settings (baud rate index, signal buffer divider and alarm
 * duration), each as an EquatableProperty whose value can be set and compared.
 */
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal class BaseDetectorParameters
  {
    public BaseDetectorParameters()
    {
      m_baudRateIndex = new EquatableProperty<int>(-1);
      m_signalBufferDivider = new EquatableProperty<int>(-1);
      m_alarmDuration = new EquatableProperty<int>(-1);
    }

    /// <summary>
    /// Each getter returns the same instance every time, so callers change values through it rather
    /// than replace it.
    /// </summary>
    public EquatableProperty<int> BaudRateIndex => m_baudRateIndex;

    public EquatableProperty<int> AlarmDuration => m_alarmDuration;

    public EquatableProperty<int> SignalBufferDivider => m_signalBufferDivider;

    private readonly EquatableProperty<int> m_baudRateIndex;

    private readonly EquatableProperty<int> m_signalBufferDivider;

    private readonly EquatableProperty<int> m_alarmDuration;
  }
}
