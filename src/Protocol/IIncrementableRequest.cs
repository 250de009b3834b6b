/*
 * Lets a request be advanced through one parameterless Increment call.
 */
namespace DetectorControlPanel.Protocol
{
  internal interface IIncrementableRequest
  {
    void Increment();
  }
}
