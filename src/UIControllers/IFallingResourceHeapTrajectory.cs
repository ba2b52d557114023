/*
 * A path with a start, a length and a position for each normalized time.
 */
using Controllers;

using UnityEngine;

namespace UIControllers
{
  public interface IFallingResourceHeapTrajectory
  {
    Vector3 StartPosition { get; }
    float Length { get; }
    Vector3 calculate (float normalizedTime);
  }
}
