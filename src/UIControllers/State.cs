/*
 * Internal two-state flag: default or changing.
 */
namespace UIControllers
{
  internal enum State
  {
    Default,
    Changing
  }
}
