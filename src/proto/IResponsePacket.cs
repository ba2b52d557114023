/*
 * Response packets report family and subfamily ids and read themselves from a BinaryReader.
 */
using System.IO;

namespace proto
{
  public interface IResponsePacket
  {
    int Family { get; }
    int SubFamily { get; }
    void Read(BinaryReader buf);
  }
}
