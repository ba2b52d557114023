/*
 * A requirement that reports whether it is currently satisfied.
 */
namespace Models
{
  public interface ICondition
  {
    bool Met { get; }
  }
}
