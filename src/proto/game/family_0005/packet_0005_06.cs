/*
 * Writes a request as family 5, subfamily 6 whose whole body is a push token in its own Write
 * format.
 */
namespace proto.game.family_0005
{
  public class Packet_0005_06 : IRequestPacket
  {
    public proto.model.PPushToken value;
    public Packet_0005_06(proto.model.PPushToken value) 
    {
      this.value = value;
    }

      public void Write(BinaryBuffer buf)
      {
        buf.family = 5;
        buf.subfamily = 6;
      value.Write(buf);
      }
  }
}
