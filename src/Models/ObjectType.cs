/*
 * Kinds of placeable objects: decor, garbage, seedbeds, buildings and animals.
 */
namespace Models
{
  public enum ObjectType
  {
    Decor,
    Garbage,
    Seedbed,
    Building,
    Animal
  }
}
