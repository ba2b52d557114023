/*
 * Response with Family 0 and SubFamily 1 whose body is empty, so Read consumes no bytes.
 */
using System.IO;
namespace proto.game.family_0000
{
  public class Packet_0000_01 : IResponsePacket
  {
    public int Family { get { return 0; } }
    public int SubFamily { get { return 1; } }

      public void Read(BinaryReader buf)
      {
      }
  }
}
