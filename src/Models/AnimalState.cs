/*
 * Feeding cycle of an animal: hungry, eating, then full.
 */
namespace Models
{
  public enum AnimalState
  {
    Hungry,
    Eating,
    Full
  }
}
