/*
 * A locker event type, which is only a locked tap, and internal states for locked, unlocked and
 * globally locked.
 */
using UnityEngine;

using UIControllers;
using Models;
using Controllers;

namespace UIControllers
{
  public enum UILockerEventType
  {
    LockedTap
  }

  internal enum LockerState
  {
    Locked,
    Unlocked,
    GlobalLocked
  }
}
