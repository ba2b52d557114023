/*
 * Read view of something producing over time: raw input, product, timing and speedup cost.
 */
namespace Models
{
  public interface IProducerModel
  {
    string Kind { get; }
    IResources Raw { get; }
    IResources Product { get; }
    double ProgressTime { get; }
    double StartTime { get; set; }
    double EndTime { get; }
    double RestTime { get; }
    IResource SpeedupCost { get; }
  }
}
