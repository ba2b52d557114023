/*
 * Seedbed growth states: empty, growing, and ripe for harvest.
 */
namespace Models
{
  public enum SeedbedState
  {
    OutOfCrops,
    UnderCrops,
    Ripe
  }
}
