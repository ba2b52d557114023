/*
 * The axis to extract from a quaternion: x, y or z.
 */
namespace Utils {
  public enum QuaternionExtractAxis {
    x, y, z
  }
}
