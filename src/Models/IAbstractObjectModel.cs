/*
 * Contract for a placed map object: identity, kind, position, size, stardust, activity and
 * movability, with the two set-up paths that AbstractObjectModel implements.
 */
using proto.model;

namespace Models
{
  public interface IAbstractObjectModel
  {
    int Id { get; }
    string Kind { get; }
    string kindToDisplay { get; }
    Position Position { get; set; }
    Size Size { get; }
    int? Stardust { get; set; }
    bool Inactive { get; }
    bool CanMove { get; }

    void initialize (string kind, string kindToDisplay = null);
    void initialize (PObj source, bool inactive = false, string kindToDisplay = null);
  }
}
