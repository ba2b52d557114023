/*
 * A row whose color and delimiter color can only be set, not read.
 */
using UnityEngine;


namespace UIControllers
{
  public interface IPaintableRow
  {
    Color Color { set; }
    Color DelimiterColor { set; }
  }
}
