/*
 * An exception for replies that fail protocol checks; it logs its message as an error as soon as
 * it is constructed.
 */
using System;

namespace DetectorControlPanel.Protocol
{
  internal class ProtocolException : Exception
  {
    public ProtocolException(string message)
      : base(message)
    {
      Logger.CommunicationLog.Error(message);
    }
  }
}
