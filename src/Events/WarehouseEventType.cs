/*
 * Warehouse event kinds; the only member is Unload.
 */
namespace Events
{
  public enum WarehouseEventType
  {
    Unload
  }
}
