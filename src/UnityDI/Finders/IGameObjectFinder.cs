/*
 * Finds a GameObject from a path string.
 */
using UnityEngine;


namespace UnityDI.Finders
{
  public interface IGameObjectFinder
  {
    GameObject Find (string path);
  }

}
