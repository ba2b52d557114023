/*
 * Craft kinds; CraftGeneralModel casts the server's variance numbers straight onto these values.
 */
namespace Models
{
  public enum CraftType
  {
    Simple,
    Fishing
  }
}
