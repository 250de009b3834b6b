/*
 * Rejects a malformed packet and logs the message to the communication log when constructed.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  internal class InvalidPacketException : Exception
  {
    public InvalidPacketException(String message)
      : base(message)
    {
      Logger.CommunicationLog.Error(message);
    }
  }
}
