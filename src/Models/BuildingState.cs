/*
 * Stages of a building, from ruins through construction to crafting and sale.
 */
namespace Models
{
  public enum BuildingState
  {
    Ruins,
    Construction,
    Rewarded,
    Idle,
    Craft,
    CraftFinished,
    BeforeSale
  }
}
