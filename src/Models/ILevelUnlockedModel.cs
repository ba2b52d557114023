/*
 * Lets an item report what a given level unlocks for it.
 */
namespace Models
{
  public interface ILevelUnlockedModel
  {
    LevelUnlockedModel castToLevelUnlockedModel (LevelModel levelModel);
  }
}
