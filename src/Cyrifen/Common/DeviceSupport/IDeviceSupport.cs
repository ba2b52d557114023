/*
 * Declares one read-only flag saying whether something is supported.
 */
namespace CyriFen.Common.DeviceSupport
{
  public interface IDeviceSupport
  {
    bool isSupported { get; }
  }
}
