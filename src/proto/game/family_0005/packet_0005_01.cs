/*
 * Writes a request as family 5, subfamily 1 whose whole body is one bool, with no length or tag.
 */
namespace proto.game.family_0005
{
  public class Packet_0005_01 : IRequestPacket
  {
    public bool value;
    public Packet_0005_01(bool value) 
    {
      this.value = value;
    }

      public void Write(BinaryBuffer buf)
      {
        buf.family = 5;
        buf.subfamily = 1;
        buf.writer.Write(value);
      }
  }
}
