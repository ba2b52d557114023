/*
 * Categories of rare resources, from craft goods to fish.
 */
namespace Models
{
  public enum RareType
  {
    Craft,
    Milk,
    Wood,
    Stone,
    Collection,
    Another,
    Fish
  }
}
