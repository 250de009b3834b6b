/*
 * Gives each request a command byte, an expected response id, a target address and a data size.
 * ParseResponse checks a reply against these before the subclass parses its data, and
 * ConfirmCompletion then notifies the optional status object.
 */
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol
{
  /// <summary>
  ///  Base class for requests exchanged between panel&detector.
  /// </summary>
  internal abstract class Request
  {
    protected Request(byte command, byte responseId)
    {
      Command = command;
      m_responseId = responseId;
    }

    public byte Command { get; }

    public abstract byte DeviceAddress { get; }

    public abstract byte DataSize { get; }

    /// <summary>
    /// Optional; when it is null, ConfirmCompletion only calls OnRequestConfirmed.
    /// </summary>
    public CommandStatusInfo StatusInfo { get; set; }

    public void ConfirmCompletion()
    {
      var info = StatusInfo;
      // The subclass hook runs before the status is marked completed, so CommandCompleted handlers
      // see its effects.
      OnRequestConfirmed(info);
      info?.SetCompleted();
    }

    /// <summary>
    /// The default writes nothing, which matches requests whose DataSize is 0.
    /// </summary>
    public virtual void WriteData(IPacketWriter writer)
    {
    }

    public void ParseResponse(IPacketReader reader)
    {
      // detector address
      if ((DeviceAddress != DetectorAddress.Any.AsByte) && 
          (DeviceAddress != reader.DeviceAddress))
        throw new ProtocolException(
          $"Unexpected detector address: {reader.DeviceAddress}. Expected: {DeviceAddress}"
        );

      // control codes
      if (reader.CommandResponse != m_responseId)
        throw new ProtocolException(
          $"Unexpected response: {reader.CommandResponse}. Expected: {m_responseId}"
        );

      // Each subclass sets its own size rule: an exact size, a minimum, or none.
      if (!IsValidResponseDataSize(reader.DataSize))
        throw new ProtocolException($"Invalid response data size: {reader.DataSize}");

      // Runs only after all three checks pass; each failed check throws ProtocolException.
      ParseResponseData(reader);
    }

    protected abstract bool IsValidResponseDataSize(int readerDataSize);

    protected abstract void ParseResponseData(IPacketReader reader);

    protected virtual void OnRequestConfirmed(CommandStatusInfo statusInfo)
    {
    }

    private readonly byte m_responseId;
  }
}
