/*
 * Raises CommandCompleted when a request is confirmed. SetCompleted sets an internal flag to true,
 * and the flag's ValueChanged handler raises the event only when the new value is true.
 */
using System;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal class CommandStatusInfo
  {
    // Completed event
    public event EventHandler CommandCompleted;

    public CommandStatusInfo()
    {
      m_completed = new EquatableProperty<bool>(-1);
      // Because the flag starts at false, the first SetCompleted is a change to true.
      m_completed.Set(false);
      m_completed.ValueChanged += OnCompletedValueChanged;
    }

    private void OnCompletedValueChanged(
      object sender,
      PropertyChangedEventArgs<bool> e)
    {
      if (e.Value)
        CommandCompleted?.Invoke(this, EventArgs.Empty);
    }

    public void SetCompleted()
    {
      m_completed.Set(true);
    }

    /// <summary>
    /// Caller-supplied object carried with the status; nothing here reads it.
    /// </summary>
    public object Tag { get; set; }

    private readonly EquatableProperty<bool> m_completed;
  }
}
