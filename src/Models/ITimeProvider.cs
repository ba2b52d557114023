/*
 * Supplies the current time as a double and adjusts double or float times.
 */
namespace Models
{
  public interface ITimeProvider
  {
    double time { get; }
    double adjust (double time);
    double adjust (float time);
  }
}
