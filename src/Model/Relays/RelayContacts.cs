/*
 * Relay contact kind; values start at 1, so 0 matches no member.
 */
namespace DetectorControlPanel.Model.Relays
{
  internal enum RelayContacts
  {
    NormallyClosed = 1,
    NormallyOpened = 2,
  }
}
