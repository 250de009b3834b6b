/*
 * Detector operating principle; Unknown is 0, the enum's default value.
 */
namespace DetectorControlPanel.Model
{
  internal enum OperatingTypeId
  {
    Unknown = 0,
    Wirewave = 1,
    Microwave = 2,
    Triboelectric = 3,
  }
}
